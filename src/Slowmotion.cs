/*
 * Holding this UI element runs the game at half speed and draws a full-screen texture tinted
 * toward colorFade, and releasing it restores normal speed and fades the tint back out. The
 * pointer handlers set Time.timeScale, play a one-shot sound, reset currentTimeFade and set the
 * pointerDown and pointerUp flags. OnGUI reads those flags to choose which fade to draw.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Slowmotion : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public AudioClip audioSlowMotionOn;
	public AudioClip audioSlowMotionOff;
	
	public selectedgamecar selectedGameCar;
	
	public float timeFadeIn;
	public float timeFadeOut;
	
	public Color colorFade;
	public Texture textureFade;
	
	/// <summary>
	/// Seconds into the current fade, counted with Time.deltaTime. That is scaled game time, so at
	/// timeScale 0.5 a fade lasts twice as long in real time.
	/// </summary>
	private float currentTimeFade;
	
	private AudioSource audioSource;
	
	void OnEnable(){
		currentTimeFade = 0;
		audioSource = gameObject.GetComponent<AudioSource>();
	}
	
	private bool pointerUp;
	private bool pointerDown;
	
	public void OnPointerDown (PointerEventData eventData) {
		Time.timeScale = 0.5f;
		Time.fixedDeltaTime = GameController.timeStep;
		audioSource.Stop();
		audioSource.PlayOneShot(audioSlowMotionOn, 1f);
		pointerDown = true;
		pointerUp = false;
		currentTimeFade = 0;
    }
     
    public void OnPointerUp (PointerEventData eventData) {
		Time.timeScale = 1f;
		Time.fixedDeltaTime = GameController.timeStep;
		audioSource.Stop();
		audioSource.PlayOneShot(audioSlowMotionOff, 1f);
		pointerUp = true;
		pointerDown = false;
		currentTimeFade = 0;
    }
	
		public void OnGUI () {
		// OnGUI runs for every GUI event; the fade advances once a frame, on the repaint.
		if(pointerDown){
			if (Event.current.type == EventType.Repaint) currentTimeFade += Time.deltaTime;
			Color nowColor = GUI.color;
			// Lerp clamps its factor to 1, so once currentTimeFade passes timeFadeOut the overlay
			// stays at full colorFade while the pointer is held. With timeFadeOut 2, after 1
			// second the tint is halfway.
			GUI.color = Color.Lerp(Color.clear, colorFade, currentTimeFade/timeFadeOut);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureFade);
			GUI.color = nowColor;
		}
		else if (pointerUp){
			if(currentTimeFade < timeFadeIn){
				if (Event.current.type == EventType.Repaint) currentTimeFade += Time.deltaTime;
				Color nowColor = GUI.color;
				// The release fade always starts from full colorFade, however far the press fade
				// had got.
				GUI.color = Color.Lerp(colorFade, Color.clear, currentTimeFade/timeFadeIn);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textureFade);
				GUI.color = nowColor;
			}
			else
			{
				// When the release fade has run its course, clearing pointerUp stops all drawing
				// until the next press.
				pointerUp = false;
					currentTimeFade = 0;
			}
		}
	}
}
