/*
 * Sets up a tool drawing as a pickaxe: Awake sets its types and handle origin, Start sets a brown
 * line, and each interaction adds a chop animation.
 */
using UnityEngine;

public class PickaxeDrawing : ToolDrawing
{

    public override void Awake()
    {
        base.Awake();
        
        toolType = ToolType.Pickaxe;
        drawingType = DrawingType.Pickaxe;
        _handleOrigin = new Vector2(0.5f, 0.2f);
    }

    public override void Start()
    {
        base.Start();
        _lineColor = EpicColors.Brown;
    }

    public override Drawing NewDrawingOfThisType()
    {
        GameObject go = new GameObject();
        PickaxeDrawing newDrawing = go.AddComponent<PickaxeDrawing>();
        newDrawing.gameObject.name = Localization.Get (drawingType.ToString());
        return newDrawing;
    }

    public override void PlayInteractAnimation()
    {
        base.PlayInteractAnimation();
        // Layer 0 and normalized time 0 restart the clip from its beginning on every interaction,
        // even if it is already playing.
        distortion.animator.Play("chopright", 0, 0);
    }

}
