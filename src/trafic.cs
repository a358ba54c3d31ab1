/*
 * Drives one traffic car along a lane by writing its local position every frame: z advances by
 * currentspeed (backwards when reverse), and x stays on the lane unless a lane change or its
 * cancel is steering it. Two forward rays brake the car behind anything tagged Player or Car;
 * otherwise it speeds back up to its rolled cruising speed. Near the player a car may, once per
 * placement, signal, wait delaySecondsAdjanceLane, probe the target lane, and then either move
 * over and take that lane's data from CreateTraffic.obj or steer back. When it falls too far
 * behind or ahead of the player it is recycled to the other end of the window with fresh speed and
 * state. Update runs its sections in a fixed order, so the brake lights and the z step use values
 * the sensors wrote in the previous frame.
 */
using UnityEngine;

public class trafic : MonoBehaviour
{
    #region Public Variables

    /// <summary>
    /// One-shot request: Update starts a signal when no change is running, then clears this every
    /// frame whether it acted on it or not, so requests are never queued.
    /// </summary>
    public bool changeLane;
    /// <summary>
    /// True from the moment the target lane is found free until the car reaches it; while set, the
    /// lane is not probed again and external requests are dropped.
    /// </summary>
    public bool startChangeLane;
    /// <summary>
    /// Index into CreateTraffic.obj.lanes; a finished change moves it by one, in a direction set by
    /// the lane's backward flag.
    /// </summary>
    [HideInInspector] public int currentLane;
    /// <summary>
    /// Cruising speed is rolled in [speedmin, speedmax] on each placement; the car is recycled once
    /// it is more than 50 units beyond distanceback behind, or beyond distanceforward ahead of, the
    /// player in local z.
    /// </summary>
    public float speedmin, speedmax, distanceforward, distanceback;
    /// <summary>
    /// player is overwritten in Start from currentProps, so a value set in the inspector is not
    /// kept.
    /// </summary>
    public GameObject player, currentProps;
    [HideInInspector] public bool crash;
    /// <summary>
    /// reverse makes z fall each frame and swaps which way left and right move x.
    /// </summary>
    public bool reverse, multipleCars;
    public GameObject[] wheels;
    public GameObject[] carprefab;
    /// <summary>
    /// World distance to the player below which the single lane-change roll is made.
    /// </summary>
    public float distanceForAdjanceLane = 300f;
    /// <summary>
    /// The roll passes when Random.Range(0, probability) is 0: one chance in 30 by default, and
    /// every time when probability is 1.
    /// </summary>
    public int probability = 30;
    /// <summary>
    /// Seconds the blinker runs before the target lane is probed and the sideways move starts.
    /// </summary>
    public int delaySecondsAdjanceLane = 2;
    /// <summary>
    /// Probe rays start raycastHeight above the car and reach raycastLength forward, back and down.
    /// </summary>
    public float raycastHeight = 2;
    public float raycastLength = 20;

    #endregion

    #region Private Variables

    /// <summary>
    /// x and z are the local position written every frame; speed is the rolled cruising target and
    /// currentspeed the actual speed, which starts at 0, so a new car accelerates from rest.
    /// </summary>
    private float z, speed, currentspeed, x, xDefault;
    private int currentcar;
    /// <summary>
    /// Whether the left or right front ray saw a car; each flag skips the other side's cast, and
    /// the left cast reads right from the previous frame.
    /// </summary>
    private bool left, right;
    private ColorRandom colorRandom;
    private TrafficLods trafficLods;
    /// <summary>
    /// Lane data, reloaded from CreateTraffic.obj.lanes after each finished change.
    /// </summary>
    public float turnLeftX, turnRightX;
    public bool canTurnLeft, canTurnRight;
    /// <summary>
    /// A signalled change, either blinking or moving; TryTurnLeft and TryTurnRight never set one
    /// while the other is set.
    /// </summary>
    public bool turnLeft;
    public bool turnRight;

    private GameObject turnSignalLeft;
    private GameObject turnSignalRight;
    private GameObject stopSignals;
    /// <summary>
    /// Time since the blinker started, compared against delaySecondsAdjanceLane.
    /// </summary>
    private float seconds;
    /// <summary>
    /// Blink phase, flipped on each flick call.
    /// </summary>
    private bool turnSignalsLeftOn;
    private bool turnSignalsRightOn;
    /// <summary>
    /// Set once a change finishes or is cancelled; together with isCheckRandom it limits a
    /// placement to one roll.
    /// </summary>
    private bool isAdjanceLane;
    /// <summary>
    /// Written by the sensors late in Update and read at its top, so the brake lights trail by one
    /// frame.
    /// </summary>
    private bool isBraking;
    public bool isCheckRandom;
    /// <summary>
    /// Set when the probe finds the target lane taken; the car then steers x back to xDefault.
    /// </summary>
    private bool isCancellChangeLane;

    #endregion

    #region Unity Functions

    /// <summary>
    /// Caches the spawn x as xDefault, the x that recycles and cancelled changes return to (a
    /// finished lane change moves it to the new lane's x). Rolls a cruising speed and shows one
    /// random body. currentProps must hold a selectedgamecar with selectedCar set, and each body
    /// must carry TrafficLods and ElementsCar.
    /// </summary>
    void Start()
    {
        z = transform.localPosition.z;
        xDefault = transform.localPosition.x;
        x = xDefault;
        // The float overload of Random.Range can return either bound.
        speed = Random.Range(speedmin, speedmax);

        selectedgamecar selectedGameCar = currentProps.GetComponent<selectedgamecar>();
        player = selectedGameCar.selectedCar;

        for (int i = 0; i < carprefab.Length; i++)
        {
            carprefab[i].SetActive(false);
        }

        // The int overload excludes the upper bound, so body runs from 0 to Length-1; with an
        // empty carprefab the indexing below fails.
        int body = Random.Range(0, carprefab.Length);
        carprefab[body].SetActive(true);
        // The LOD and light references cached here follow whichever body is shown, and recycling
        // caches them again.
        trafficLods = carprefab[body].GetComponent<TrafficLods>();
        ElementsCar elements = carprefab[body].GetComponent<ElementsCar>();
        stopSignals = elements.stopSignals;
        turnSignalLeft = elements.turnSignalLeft;
        turnSignalRight = elements.turnSignalRight;
    }

    /// <summary>
    /// With the phase starting false, the first call (delay 0) hides the lamp and later calls
    /// alternate, so at the 0.3 s repeat the lamp is off at 0 s, on at 0.3 s and off at 0.6 s.
    /// </summary>
    private void TurnSignalsRightFlick()
    {
        if (turnSignalsRightOn)
            turnSignalRight.SetActive(true);
        else
            turnSignalRight.SetActive(false);

        turnSignalsRightOn = !turnSignalsRightOn;
    }

    /// <summary>
    /// Left-hand counterpart of TurnSignalsRightFlick, with its own phase flag.
    /// </summary>
    private void TurnSignalsLeftFlick()
    {
        if (turnSignalsLeftOn)
            turnSignalLeft.SetActive(true);
        else
            turnSignalLeft.SetActive(false);

        turnSignalsLeftOn = !turnSignalsLeftOn;
    }

    /// <summary>
    /// Only one direction can be signalled at a time. The blinker starts at once, and the delay is
    /// counted in Update from 0.
    /// </summary>
    private void TryTurnLeft()
    {
        if (canTurnLeft && !turnLeft && !turnRight)
        {
            turnLeft = true;
            seconds = 0;
            InvokeRepeating("TurnSignalsLeftFlick", 0, 0.3f);
        }
    }

    /// <summary>
    /// Mirror of TryTurnLeft for the right side.
    /// </summary>
    private void TryTurnRight()
    {
        if (canTurnRight && !turnRight && !turnLeft)
        {
            turnRight = true;
            seconds = 0;
            InvokeRepeating("TurnSignalsRightFlick", 0, 0.3f);
        }
    }

    void Update()
    {
        // An external request prefers the right side when it is allowed, else it calls
        // TryTurnLeft, which does nothing if the left side is not allowed either.
        if (changeLane && !startChangeLane)
        {
            if (canTurnRight)
            {
                TryTurnRight();
            }
            else
            {
                TryTurnLeft();
            }
            changeLane = false;
        }
        else
        {
            changeLane = false;
        }

        if (isBraking)
        {
            stopSignals.SetActive(true);
        }
        else
        {
            stopSignals.SetActive(false);
        }

        // The roll happens once a placement; isCheckRandom stays set after the first check inside
        // the range until the car is recycled.
        if (!isAdjanceLane && !isCheckRandom)
        {
            // This distance is in world space, unlike the local z used for moving and recycling.
            if (Vector3.Distance(player.transform.position, transform.position) < distanceForAdjanceLane)
            {
                isCheckRandom = true;

                if (Random.Range(0, probability) == 0)
                {
                    // With both sides open, the side is a 50/50 pick.
                    if (canTurnLeft && canTurnRight)
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            TryTurnLeft();
                        }
                        else
                        {
                            TryTurnRight();
                        }
                    }
                    else if (canTurnLeft)
                    {
                        TryTurnLeft();
                    }
                    else if (canTurnRight)
                    {
                        TryTurnRight();
                    }
                }
            }
        }

        // The z step uses currentspeed from the previous frame, because the sensors below update
        // it later; y is pinned to 0.
        if (reverse)
        {
            transform.localPosition = new Vector3(x, 0, z -= Time.deltaTime * currentspeed);
        }
        else
        {
            transform.localPosition = new Vector3(x, 0, z += Time.deltaTime * currentspeed);
        }

        #region Recycle

        // Example: with player z 1000 and distanceback 100, recycling starts below z 850 and the
        // car reappears at 1000 + distanceforward. The 50 margin keeps a car placed at either end
        // from tripping the opposite check at once.
        if (transform.localPosition.z < player.transform.localPosition.z - distanceback - 50)
        {
            z = player.transform.localPosition.z + distanceforward;
            // xDefault is not reset here, so after a finished lane change the car reappears in its
            // new lane and keeps its currentLane.
            x = xDefault;
            speed = Random.Range(speedmin, speedmax);
            isAdjanceLane = false;
            isCheckRandom = false;
            crash = false;
            CancelInvoke("TurnSignalsLeftFlick");
            CancelInvoke("TurnSignalsRightFlick");
            // A signalled, running or cancelled lane change is dropped, its lights off.
            turnSignalLeft.SetActive(false);
            turnSignalRight.SetActive(false);
            turnLeft = turnRight = startChangeLane = false;
            seconds = 0;
            isCancellChangeLane = false;
            // Picks a random body, shows only that one, caches its ColorRandom, LOD and light
            // references again and sets ColorRandom.action.
            if (multipleCars)
            {
                currentcar = Random.Range(0, carprefab.Length);

                for (int i = 0; i < carprefab.Length; i++)
                {
                    carprefab[i].SetActive(false);
                }
                carprefab[currentcar].SetActive(true);
                colorRandom = carprefab[currentcar].GetComponent<ColorRandom>();
                colorRandom.action = true;
                trafficLods = carprefab[currentcar].GetComponent<TrafficLods>();
                ElementsCar elements = carprefab[currentcar].GetComponent<ElementsCar>();
                stopSignals = elements.stopSignals;
                turnSignalLeft = elements.turnSignalLeft;
                turnSignalRight = elements.turnSignalRight;
            }
            else
            {
                // Single-body mode always shows element 0.
                carprefab[0].SetActive(true);
                colorRandom = carprefab[0].GetComponent<ColorRandom>();
                colorRandom.action = true;
                trafficLods = carprefab[0].GetComponent<TrafficLods>();
                ElementsCar elements = carprefab[0].GetComponent<ElementsCar>();
                stopSignals = elements.stopSignals;
                turnSignalLeft = elements.turnSignalLeft;
                turnSignalRight = elements.turnSignalRight;
            }
        }

        // Mirror for a car that has got too far ahead: it is placed distanceback behind the
        // player.
        if (transform.localPosition.z > player.transform.localPosition.z + distanceforward + 50)
        {
            z = player.transform.localPosition.z - distanceback;
            x = xDefault;
            speed = Random.Range(speedmin, speedmax);
            isAdjanceLane = false;
            isCheckRandom = false;
            crash = false;
            CancelInvoke("TurnSignalsLeftFlick");
            CancelInvoke("TurnSignalsRightFlick");
            // A signalled, running or cancelled lane change is dropped, its lights off.
            turnSignalLeft.SetActive(false);
            turnSignalRight.SetActive(false);
            turnLeft = turnRight = startChangeLane = false;
            seconds = 0;
            isCancellChangeLane = false;
            if (multipleCars)
            {
                currentcar = Random.Range(0, carprefab.Length);

                for (int i = 0; i < carprefab.Length; i++)
                {
                    carprefab[i].SetActive(false);
                }
                carprefab[currentcar].SetActive(true);
                colorRandom = carprefab[currentcar].GetComponent<ColorRandom>();
                colorRandom.action = true;
                trafficLods = carprefab[currentcar].GetComponent<TrafficLods>();
                ElementsCar elements = carprefab[currentcar].GetComponent<ElementsCar>();
                stopSignals = elements.stopSignals;
                turnSignalLeft = elements.turnSignalLeft;
                turnSignalRight = elements.turnSignalRight;
            }
            else
            {
                carprefab[0].SetActive(true);
                colorRandom = carprefab[0].GetComponent<ColorRandom>();
                colorRandom.action = true;
                trafficLods = carprefab[0].GetComponent<TrafficLods>();
                ElementsCar elements = carprefab[0].GetComponent<ElementsCar>();
                stopSignals = elements.stopSignals;
                turnSignalLeft = elements.turnSignalLeft;
                turnSignalRight = elements.turnSignalRight;
            }
        }

        #endregion

        #region Sensors

        // isBraking is cleared here and rebuilt from the two rays below.
        isBraking = false;
        RaycastHit hit;
        // Both rays start 0.6 to either side, 0.5 up and 2.4 forward of the pivot and reach 15
        // units; a rotation by 0 degrees leaves the direction as the car's forward.
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position + transform.right * -0.6f + transform.up * 0.5f + transform.forward * 2.4f,
            Quaternion.AngleAxis(0, transform.up) * fwd * 15, Color.white);
        Debug.DrawRay(transform.position + transform.right * 0.6f + transform.up * 0.5f + transform.forward * 2.4f,
            Quaternion.AngleAxis(0, transform.up) * fwd * 15, Color.white);

        if (!right && Physics.Raycast(
                transform.position + transform.right * -0.6f + transform.up * 0.5f + transform.forward * 2.4f,
                Quaternion.AngleAxis(0, transform.up) * fwd, out hit, 15))
        {
            // Only colliders tagged Player or Car count; a hit with any other tag clears the flag
            // the same as a miss.
            if (hit.collider.tag == "Player" || hit.collider.tag == "Car")
            {
                isBraking = true;
                Debug.DrawRay(transform.position + transform.right * -0.6f + transform.up * 0.5f + transform.forward * 2.4f,
                    Quaternion.AngleAxis(0, transform.up) * fwd * hit.distance, Color.red);
                // Brakes while currentspeed exceeds hit.distance - (3 - hit.distance/5)/15 *
                // speed. With speed 20 the threshold is 15 at 15 units, about 8.67 at 10, about
                // 2.33 at 5 and -4 at 0, so a car right in front brakes this one to a stop.
                if (currentspeed > hit.distance - (3 - hit.distance / 15 * 3) / 15 * speed)
                {
                    // Braking sheds 1/0.04 = 25 speed units per second, and the clamp keeps the
                    // result in [0, speed].
                    currentspeed -= Time.deltaTime / 0.04f;
                    currentspeed = Mathf.Clamp(currentspeed, 0, speed);
                }
                left = true;
            }
            else
                left = false;
        }
        else
        {
            left = false;
        }

        // Right ray, cast only when the left ray did not see a car this frame.
        if (!left && Physics.Raycast(
                transform.position + transform.right * 0.6f + transform.up * 0.5f + transform.forward * 2.4f,
                Quaternion.AngleAxis(0, transform.up) * fwd, out hit, 15))
        {
            if (hit.collider.tag == "Player" || hit.collider.tag == "Car")
            {
                isBraking = true;
                Debug.DrawRay(transform.position + transform.right * 0.6f + transform.up * 0.5f + transform.forward * 2.4f,
                    Quaternion.AngleAxis(0, transform.up) * fwd * hit.distance, Color.red);
                if (currentspeed > hit.distance - (3 - hit.distance / 15 * 3) / 15 * speed)
                {
                    currentspeed -= Time.deltaTime / 0.04f;
                    currentspeed = Mathf.Clamp(currentspeed, 0, speed);
                }
                right = true;
            }
            else
                right = false;
        }
        else
        {
            right = false;
        }

        // Accelerates at 1/0.15, about 6.7 units per second, and only when neither ray sees a car.
        if (!left && !right)
        {
            if (currentspeed < speed)
            {
                currentspeed += Time.deltaTime / 0.15f;
                currentspeed = Mathf.Clamp(currentspeed, 0, speed);
            }
        }

        #endregion

        #region Wheels And Turn

        foreach (var wheel in wheels)
        {
            // Spins each wheel about its local x by 150 degrees per second for each speed unit,
            // e.g. 1500 degrees per second at speed 10.
            wheel.transform.Rotate(Time.deltaTime * currentspeed * 150, 0, 0);
        }

        // Once seconds reaches the delay (2 s by default), the target lane is probed a single
        // time, and then x moves every frame until it reaches turnLeftX.
        if (turnLeft && canTurnLeft)
        {
            seconds += Time.deltaTime;
            if (seconds >= delaySecondsAdjanceLane)
            {
                // The probe keeps the car's world y and z but takes turnLeftX as x, lifted by
                // raycastHeight.
                Vector3 pos = transform.position;
                pos.x = turnLeftX;
                pos.y += raycastHeight;

                if (!startChangeLane)
                {
                    bool laneBlocked = false;
                    // || stops at the first ray that hits anything, so only that collider's tag
                    // decides; a hit with another tag leaves the lane counted as free.
                    if (Physics.Raycast(pos, new Vector3(0, 0, 1), out hit, raycastLength)
                        || Physics.Raycast(pos, new Vector3(0, 0, -1), out hit, raycastLength)
                        || Physics.Raycast(new Vector3(pos.x, pos.y + raycastLength, pos.z),
                            new Vector3(0, -1, 0) * raycastLength, out hit, raycastLength))
                    {
                        if (hit.collider.tag == "Player" || hit.collider.tag == "Car")
                        {
                            Debug.DrawRay(pos, new Vector3(0, 0, 1) * raycastLength, Color.red);
                            Debug.DrawRay(pos, new Vector3(0, 0, -1) * raycastLength, Color.red);
                            Debug.DrawRay(new Vector3(pos.x, pos.y + raycastLength, pos.z),
                                new Vector3(0, -1, 0) * raycastLength, Color.red);
                            
                            // Cancel: the signal goes off, no further roll is made this placement,
                            // and the steer-back below returns x to xDefault.
                            turnLeft = false;
                            isAdjanceLane = true;
                            turnSignalLeft.SetActive(false);
                            CancelInvoke("TurnSignalsLeftFlick");
                            isCancellChangeLane = true;
                            laneBlocked = true;
                        }
                    }

                    if (!laneBlocked)
                    {
                        Debug.DrawRay(pos, new Vector3(0, 0, 1) * raycastLength, Color.white);
                        Debug.DrawRay(pos, new Vector3(0, 0, -1) * raycastLength, Color.white);
                        Debug.DrawRay(new Vector3(pos.x, pos.y + raycastLength, pos.z), new Vector3(0, -1, 0) * raycastLength,
                            Color.white);

                        startChangeLane = true;
                    }
                }

                // The move still runs on the cancelling frame, taking one small step that the
                // steer-back undoes. Lateral speed is currentspeed/10, e.g. 2 units per second at
                // speed 20, so a stopped car halts mid-change.
                if (!reverse)
                {
                    x -= Time.deltaTime * currentspeed / 10;
                }
                else
                {
                    x += Time.deltaTime * currentspeed / 10;
                }

                // x is not snapped to turnLeftX, so it can end up to one frame's step past it.
                if ((!reverse) && x <= turnLeftX || reverse && x >= turnLeftX)
                {
                    turnSignalLeft.SetActive(false);
                    // A left change raises the index on lanes not marked backward and lowers it on
                    // backward lanes.
                    if (!CreateTraffic.obj.lanes[currentLane].backward)
                    {
                        currentLane++;
                    }
                    else
                    {
                        currentLane--;
                    }

                    // Turn permissions, target x and xDefault are reloaded from the new lane, so
                    // any later change, cancel or recycle measures from there.
                    canTurnLeft = CreateTraffic.obj.lanes[currentLane].canTurnLeft;
                    canTurnRight = CreateTraffic.obj.lanes[currentLane].canTurnRight;
                    turnLeftX = CreateTraffic.obj.lanes[currentLane].turnLeftX;
                    turnRightX = CreateTraffic.obj.lanes[currentLane].turnRightX;
                    xDefault = CreateTraffic.obj.lanes[currentLane].positionX;
                    // Clearing startChangeLane and turnLeft ends the move, and isAdjanceLane
                    // blocks another roll.
                    startChangeLane = false;
                    CancelInvoke("TurnSignalsLeftFlick");
                    turnLeft = false;
                    isAdjanceLane = true;
                }
            }
        }

        // Right-hand mirror: x rises for forward cars, and the lane index falls on lanes not
        // marked backward.
        if (turnRight && canTurnRight)
        {
            seconds += Time.deltaTime;
            if (seconds >= delaySecondsAdjanceLane)
            {
                Vector3 pos = transform.position;
                pos.x = turnRightX;
                pos.y += raycastHeight;

                if (!startChangeLane)
                {
                    bool laneBlocked = false;
                    if (Physics.Raycast(pos, new Vector3(0, 0, 1) * raycastLength, out hit, raycastLength)
                        || Physics.Raycast(pos, new Vector3(0, 0, -1) * raycastLength, out hit, raycastLength)
                        || Physics.Raycast(new Vector3(pos.x, pos.y + raycastLength, pos.z),
                            new Vector3(0, -1, 0) * raycastLength, out hit, raycastLength))
                    {
                        if (hit.collider.tag == "Player" || hit.collider.tag == "Car")
                        {
                            Debug.DrawRay(pos, new Vector3(0, 0, 1) * raycastLength, Color.red);
                            Debug.DrawRay(pos, new Vector3(0, 0, -1) * raycastLength, Color.red);
                            Debug.DrawRay(new Vector3(pos.x, pos.y + raycastLength, pos.z),
                                new Vector3(0, -1, 0) * raycastLength, Color.red);
                            
                            turnSignalRight.SetActive(false);
                            CancelInvoke("TurnSignalsRightFlick");
                            
                            turnRight = false;
                            isCancellChangeLane = true;
                            isAdjanceLane = true;
                            laneBlocked = true;
                        }
                    }

                    if (!laneBlocked)
                    {
                        Debug.DrawRay(pos, new Vector3(0, 0, 1) * raycastLength, Color.white);
                        Debug.DrawRay(pos, new Vector3(0, 0, -1) * raycastLength, Color.white);
                        Debug.DrawRay(new Vector3(pos.x, pos.y + raycastLength, pos.z), new Vector3(0, -1, 0) * raycastLength,
                            Color.white);

                        startChangeLane = true;
                    }
                }

                if (!reverse)
                {
                    x += Time.deltaTime * currentspeed / 10;
                }
                else
                {
                    x -= Time.deltaTime * currentspeed / 10;
                }

                if ((!reverse) && x >= turnRightX || reverse && x <= turnRightX)
                {
                    turnSignalRight.SetActive(false);
                    CancelInvoke("TurnSignalsRightFlick");
                    startChangeLane = false;
                    if (!CreateTraffic.obj.lanes[currentLane].backward)
                    {
                        currentLane--;
                    }
                    else
                    {
                        currentLane++;
                    }

                    canTurnLeft = CreateTraffic.obj.lanes[currentLane].canTurnLeft;
                    canTurnRight = CreateTraffic.obj.lanes[currentLane].canTurnRight;
                    turnLeftX = CreateTraffic.obj.lanes[currentLane].turnLeftX;
                    turnRightX = CreateTraffic.obj.lanes[currentLane].turnRightX;
                    xDefault = CreateTraffic.obj.lanes[currentLane].positionX;
                    turnRight = false;
                    isAdjanceLane = true;
                }
            }
        }

        // Steers x back toward xDefault at the same lateral rate until it reaches or passes it;
        // recycling also clears this state.
        if (isCancellChangeLane)
        {
            if (x > xDefault)
            {
                x -= Time.deltaTime * currentspeed / 10;
                if (x <= xDefault)
                {
                    isCancellChangeLane = false;
                }
            }
            else
            {
                x += Time.deltaTime * currentspeed / 10;
                if (x >= xDefault)
                {
                    isCancellChangeLane = false;
                }
            }
        }

        // A crashed car sheds about 33 speed units per second (1/0.03) until it stops; recycling
        // clears crash.
        if (crash)
        {
            currentspeed -= Time.deltaTime / 0.03f;
            currentspeed = Mathf.Clamp(currentspeed, 0, speed);
        }

        // Feeds the body's TrafficLods the world distance to the player each frame.
        trafficLods.distance = Vector3.Distance(player.transform.position, transform.position);

        #endregion
    }

    #endregion

    #region Public Functions

    /// <summary>
    /// Marks the car as crashed and starts both blinkers at the 0.3 s rate; recycling cancels them.
    /// </summary>
    public void Crash()
    {
        crash = true;
        InvokeRepeating("TurnSignalsLeftFlick", 0, 0.3f);
        InvokeRepeating("TurnSignalsRightFlick", 0, 0.3f);
    }

    #endregion
}
