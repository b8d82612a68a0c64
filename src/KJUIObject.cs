/*
 * Adapts KJObject to UI elements: colour reads and writes go through the Graphic component, which
 * is fetched on first use, and Awake selects UI time space and auto projection.
 */
using UnityEngine;
using UnityEngine.UI;

public class KJUIObject : KJObject
{
    public Graphic graphic;
    public Graphic Graphic
    {
        get {
            if (graphic == null)
                graphic = GetComponent<Graphic>();
            return this.graphic;
        }
    }

    protected override void SetColor()
    {
        Graphic.color = _Color;
    }

    protected override void SetLocalColor()
    {
        _Color = Graphic.color;
    }

    protected override void Awake()
    {
        this.TimeSpaceType = KJTime.TimeSpaceType.UI;
        this.AutoProjection = true;
        // Both settings are assigned before base.Awake, so the base setup already sees them.
        base.Awake();
    }
}
