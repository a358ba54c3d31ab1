// The cloud save's content, written with BinaryFormatter by Serialization.
[System.Serializable]
public class GameSaveStruct {

	// Status of each car, by menu index.
	public int[] cars;
	public int highwayracer_record;
	public int nitro;
	public int freeride;
	public int slowmotion;
	public int selectedcar;
	public int testtrack1;
	public int testtrack2;
}
