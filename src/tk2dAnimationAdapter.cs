/*
 * Lets animation of the public color and scale fields drive a tk2d sprite or text mesh on the same
 * object. Start copies the component's current color into the field. Then every Update, also in
 * edit mode, writes the fields back to the component whenever they differ.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter : MonoBehaviour
{
    private tk2dBaseSprite sprite;
    private tk2dTextMesh textMesh;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

	private void Start()
    {
        sprite = GetComponent<tk2dBaseSprite>();
        textMesh = GetComponent<tk2dTextMesh>();
		
        // If both components are present, the text mesh color overrides the sprite color here.
        if (sprite != null)
        {
            color = sprite.color;
        }

        // Scale is not read from the component, so it takes the scale field's value, one by
        // default, on the first Update.
        if (textMesh != null)
        {
            color = textMesh.color;
        }
    }

    void Update()
    {
        DoUpdate();
    }

    void DoUpdate()
    {
        if (sprite != null)
        {
            // For sprites, both values are written whenever either one differs.
            if (sprite.color != color || sprite.scale != scale)
            {
                sprite.color = color;
                sprite.scale = scale;
            }
        }

        if (textMesh != null)
        {
            if (textMesh.color != color || textMesh.scale != scale)
            {
                if (textMesh.color != color)
                {
                    textMesh.color = color;
                }

                if (textMesh.scale != scale)
                {
                    textMesh.scale = scale;
                }

                // Commit runs only when something changed, not on every frame.
                textMesh.Commit();
            }
        }
    }
}
