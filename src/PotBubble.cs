/*
 * A single pot bubble: DisplayBubbleNo shows sprite frames 0 to 7 by name, and any other number
 * hides the sprite and raises OnBubbleDissappear.
 */
using UnityEngine;

public class PotBubble : MonoBehaviour {

    public delegate void PotBubbleHandler(PotBubble bubble);
    public event PotBubbleHandler OnBubbleDissappear;
   

    tk2dSprite bubbleSprite;

    void Start ()
    {
        bubbleSprite = GetComponentInChildren<tk2dSprite>();

    }
	
	void Update () {
	
	}

    public void PlayBubbleAnimationAtSpeed(float speed)
    {
        AnimationHelper.SetToPercentageAndPlay(animation, 0f, speed);
    }

    public void DisplayBubbleNo(int frame)
    {
        // The play speed is reset to normal on every frame call, including the final one.
        AnimationHelper.SetPlaySpeed(animation, 1f);
        if ( frame>= 0 && frame <= 7 )
        {
            int idSprite = bubbleSprite.GetSpriteIdByName("bubble-000" + frame);
            bubbleSprite.spriteId = idSprite;
        }
        else
        {
            bubbleSprite.renderer.enabled = false;
            if( OnBubbleDissappear != null )
            {
                OnBubbleDissappear(this);
            }
        }
    }
}
