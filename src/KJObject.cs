using UnityEngine;

/// <summary>
/// Base of the project's objects: the colour goes through the SetColor and SetLocalColor hooks, which a
/// subclass points at whatever holds the colour.
/// </summary>
public class KJObject : MonoBehaviour
{
    protected Color _Color = Color.white;

    public KJTime.TimeSpaceType TimeSpaceType { get; set; }

    public bool AutoProjection { get; set; }

    public Color Color
    {
        get
        {
            SetLocalColor();
            return _Color;
        }
        set
        {
            _Color = value;
            SetColor();
        }
    }

    protected virtual void SetColor()
    {
    }

    protected virtual void SetLocalColor()
    {
    }

    protected virtual void Awake()
    {
    }
}
