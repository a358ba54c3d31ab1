/*
 * Keeps the player's progress in PlayerPrefs in step with a Google Play Games cloud save.
 * StartSyncronize records the play time, initialises the plugin and authenticates. On success,
 * Synchronization opens the save with conflict resolution and DataComparison picks the direction:
 * a cloud save with more play time is loaded into PlayerPrefs and the menu controls are refreshed,
 * otherwise local data is serialized and committed. Subscribers to onGetResultAfterWait hear when
 * a pass ends through failed authentication, a failed or finished load, or a successful save. One
 * instance survives scene loads as the static obj.
 */
using UnityEngine;
using System;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi;

public class SynchronizationManager : MonoBehaviour {

    /// <summary>
    /// Данные из меню выбора машины, для обновления при неоходимасти 
    /// (e.g.: пришёл положительный колбек от облака) 
    /// </summary>
    public carselector carSelector;

    /// <summary>
    /// Для обновления кнопок покупок (Only for menu)
    /// </summary>
    public CheckProductAndBuy btnNitro;
    public CheckProductAndBuy btnSlowMotion;
    public CheckProductAndBuy btnFreeRide;

    /// <summary>
    /// Первый старт, обработчик сихронизации 
    /// </summary>
    static bool isFirstStart = true;

    /// <summary>
    /// Название сохранения 
    /// </summary>
    public string saveName = string.Empty;

    // будем устанавливать позже этот переключатель в зависимости от того, 
    // прогрузился на данный момент файл сохранения или нет
    public delegate void GetResultAfterWait();
    public event GetResultAfterWait onGetResultAfterWait;
    public static SynchronizationManager obj = null;
    /// <summary>
    /// A second instance that arrives with a new scene hands its scene references to the surviving
    /// obj and destroys itself. obj.Start does nothing then, because isFirstStart is already false.
    /// </summary>
    private void Awake() {
        if(obj != null) {
            obj.carSelector = carSelector;
            obj.btnNitro = btnNitro;
            obj.btnSlowMotion = btnSlowMotion;
            obj.btnFreeRide = btnFreeRide;
            obj.Start();
            Destroy(gameObject);
        } else {
            DontDestroyOnLoad(gameObject);
            obj = this;
        }
    }

    public void NotificationFromSynchronize() {
        if (onGetResultAfterWait != null) {
            onGetResultAfterWait();        
        }
    }

    #region Initialize
    /// <summary>
    /// Для первого раза, если нет облака 
    /// </summary>
    public void Start()
	{
	    if (isFirstStart)
		{
			isFirstStart = false;
			StartSyncronize();
		}
	}

    public bool ExistInternet()
    {
        switch (Application.internetReachability) {
            case NetworkReachability.NotReachable:
                return false;
            default:
                return true;
        }
    }

    // Соединение advanced...
    int countAuth = 0;
    int countOpen = 0;
    System.Action<bool> connectFunction;
    /// <summary>
    /// Each pass resets both retry counters, so authentication and opening get their full retries
    /// again.
    /// </summary>
    public void StartSyncronize() {
        countAuth = 0;
        countOpen = 0;

        SavePlayerPrefs();

        AditionalGPG.InitGPG();

        // countAuth starts at 0, so the first failure retries and the second calls OnFailAuth,
        // giving two attempts in all.
        connectFunction = (bool success) => {
            if (success) {
                OnSuccesAuth();
            } else {
                countAuth++;
                if (countAuth < 2) {
                    Social.localUser.Authenticate(connectFunction);
                } else {
                    OnFailAuth();
                }
            }
        };

        // авторизация с интернетом или без, в зависимости от коннекта
        if (ExistInternet()) {
            Social.localUser.Authenticate(connectFunction);
        } else {
            // When offline and not connected, nothing is attempted and onGetResultAfterWait is not
            // raised for this pass.
            if (AditionalGPG.IsConnected()) {
                Social.localUser.Authenticate(connectFunction);
            }
        }
    }

    private int timePlayed;

    /// <summary>
    /// Чтобы перезаписать ( Грузим схранения, и если нужно, сохраняем в них данные из 
    /// нашего файла сохранения )
    /// </summary>
    public void SavePlayerPrefs() {
        // The play time read here is the value committed later when local data is saved in
        // DataComparison.
        timePlayed = MyRealTimePlayed.obj.GetTimePlayedAndUpdatePPrefs();
    }

    // Если соединение успешно
    public void OnSuccesAuth()
    {
        PlayerPrefs.SetInt("IsConnectedCloud", 1);
        Synchronization();
    }

    // Если соединения нет
    public void OnFailAuth()
    {
        PlayerPrefs.SetInt("IsConnectedCloud", 0);
        NotificationFromSynchronize();
    }
        
    #endregion

    public void Synchronization() {
        var open = new OpenWithResolveConflict();
        open.filename = saveName;
        open.OpenWithConflictResolution(DataComparison);
    }

    private int totalTimePlayedGame;
    private int totalTimePlayedGPG;
    [HideInInspector]
    public int totalTimePlayedCloud;
    public void DataComparison(SavedGameRequestStatus status, ISavedGameMetadata metadata) {
        
        if(status == SavedGameRequestStatus.Success) {
            
            totalTimePlayedGame = MyRealTimePlayed.obj.GetTimePlayedAndUpdatePPrefs();
            totalTimePlayedGPG = (int)metadata.TotalTimePlayed.TotalSeconds;
            
            // The save with more play time wins and a tie keeps local data. For example, 3600
            // local seconds against 5400 in the cloud loads the cloud save, while 5400 against
            // 5400 overwrites the cloud with local data.
            if (totalTimePlayedGame < totalTimePlayedGPG) {
                load = new LoadGooglePlay();
                load.onLoadedReturnByte += OnLoadedGPG;
                load.StartLoad(metadata);
            } else {
                GameSaveStruct current = GetCurrentDataNow();
                Serialization serializer = new Serialization();
                byte[] data = serializer.serialization(current);
                
                save = new SaveGooglePlay();
                save.onSaved += OnSaved;
                // сохраняет совйи данные
                save.CommitSaveGame(data, timePlayed, metadata);
            }
        } else {
            // A failed open is retried up to five more times; after that the pass ends without
            // notifying subscribers.
            if (countOpen < 5) {
                countOpen++;
                Synchronization();
            }
        }
    }

    LoadGooglePlay load;
    public void OnLoadedGPG(byte[] data)
    {
        // Each handler is removed from its loader or saver once that one reports back, so a
        // finished request keeps no reference to this manager.
        load.onLoadedReturnByte -= OnLoadedGPG;

        // получил данные в виде структуры
        Serialization serializer = new Serialization();
        var loadedData = serializer.deserialization(data);
        // Deserialization failure is reported through the static Serialization.dataIsNull flag. In
        // that case PlayerPrefs stay untouched and subscribers are still notified.
        if (Serialization.dataIsNull) {
            // Ошибка 
            NotificationFromSynchronize();
            return;
        }

        SetNewPrefs(loadedData);
        // Local play time is raised to the cloud value, so the next comparison sees equal times
        // and keeps local data.
        MyRealTimePlayed.obj.SetTimePlayed(totalTimePlayedGPG);

        // Update Buttom
        if (carSelector.gameObject.activeInHierarchy) {
            carSelector.OnEnable();
        }

        if (btnNitro.gameObject.activeInHierarchy) {
            btnNitro.Start();
        }

        if (btnFreeRide.gameObject.activeInHierarchy) {
            btnFreeRide.Start();
        }
        
        if (btnSlowMotion.gameObject.activeInHierarchy) {
            btnSlowMotion.Start();
        }

        NotificationFromSynchronize();
    }

    SaveGooglePlay save;
    public void OnSaved(string data)
    {
        save.onSaved -= OnSaved;        
        // Only the exact reply "succes" notifies subscribers; any other reply ends the pass
        // silently.
        if(data == "succes"){
            NotificationFromSynchronize();
        }
    }

    /// <summary>
    /// Builds the snapshot from PlayerPrefs. The car array holds one status for each entry in
    /// carSelector.menuCars, read from keys such as currentcar0status.
    /// </summary>
    public GameSaveStruct GetCurrentDataNow() {
        GameSaveStruct current = new GameSaveStruct();

        current.cars = new int[carSelector.menuCars.Length];
        current.highwayracer_record = PlayerPrefs.GetInt("highwayracer_record");
        current.nitro = PlayerPrefs.GetInt("nitro");
        current.freeride = PlayerPrefs.GetInt("freeride");
        current.slowmotion = PlayerPrefs.GetInt("slowmotion");
        
        for (int i = 0; i < carSelector.menuCars.Length; i++) {
            current.cars[i] = PlayerPrefs.GetInt(("currentcar" + i) + "status");
        }
        current.selectedcar = PlayerPrefs.GetInt("selectedcar");
        current.testtrack1 = PlayerPrefs.GetInt("testtrack1");
        current.testtrack2 = PlayerPrefs.GetInt("testtrack2");
        return current;
    }

    public void SetNewPrefs(GameSaveStruct data) {
        PlayerPrefs.SetInt("highwayracer_record", data.highwayracer_record);
        PlayerPrefs.SetInt("nitro", data.nitro);
        PlayerPrefs.SetInt("freeride", data.freeride);
        PlayerPrefs.SetInt("slowmotion", data.slowmotion);

        // Writes as many car statuses as the loaded array holds, so a save with fewer cars leaves
        // the remaining car keys as they were.
        for (int i = 0; i < data.cars.Length; i++) {
            PlayerPrefs.SetInt(("currentcar" + i) + "status", data.cars[i]);
        }
        PlayerPrefs.SetInt("selectedcar", data.selectedcar);
        PlayerPrefs.SetInt("testtrack1", data.testtrack1);
        PlayerPrefs.SetInt("testtrack2", data.testtrack2);
        // Flags FlatOdometer to update its points after highwayracer_record changed, as the track
        // purchases also do.
        FlatOdometer.needUpdatePoints = true;
    }
}
