// Stand-in for NGUI (the menu/HUD widget library): only the widget state the project reads and writes.
using UnityEngine;

/// <summary>A text label; text is what it shows.</summary>
public class UILabel : MonoBehaviour
{
    public string text;
}

/// <summary>A text input field; value is its current text.</summary>
public class UIInput : MonoBehaviour
{
    public string value;
}

/// <summary>A slider; value is its position from 0 to 1.</summary>
public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>A button; isEnabled false greys it out.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}
