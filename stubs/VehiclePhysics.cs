// Stand-in for the vehicle physics asset (car controllers, drivetrain, dashboard): state only, no simulation.
using UnityEngine;

/// <summary>Touch/GUI input controller of a car.</summary>
public class MobileCarController : MonoBehaviour
{
    public bool ABS;
    public bool ESP;
    public bool TCS;
    public bool touchControl;
    public bool smoothInput;
    public bool throttlengui;
    public bool gearupgui;
    public bool geardowngui;
    public float steer;
}

/// <summary>Keyboard/axis input controller of a car.</summary>
public class AxisCarController : MonoBehaviour
{
    public bool ABS;
    public bool ESP;
    public bool TCS;
}

/// <summary>Gearbox and driven wheels.</summary>
public class Drivetrain : MonoBehaviour
{
    public enum Transmissions
    {
        RWD,
        FWD,
        AWD
    }

    public bool automatic = true;
    public Transmissions transmission = Transmissions.RWD;
}

/// <summary>The car's instrument panel.</summary>
public class DashBoard : MonoBehaviour
{
    public enum SpeedoMeterType
    {
        RigidBody,
        Wheel
    }

    public SpeedoMeterType speedoMeterType = SpeedoMeterType.RigidBody;
    public bool RPMsmooth;
}

/// <summary>Arcade-style driving help; switched by its enabled flag.</summary>
public class Arcader : MonoBehaviour
{
}

/// <summary>The car's dynamics hub; controller says which input controller drives it.</summary>
public class CarDynamics : MonoBehaviour
{
    public enum Controller
    {
        axis,
        mobile,
        external
    }

    public Controller controller = Controller.mobile;
}
