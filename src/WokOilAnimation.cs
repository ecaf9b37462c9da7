/*
 * Flips a renderer's shared material through a texture list at a fixed interval while started.
 * Stopping holds the current frame and index.
 */
using UnityEngine;

public class WokOilAnimation : MonoBehaviour
{

    public Renderer targetRender;
    public Texture2D[] textures;
    public float intervel = 0.2f;

    int curTextureIndex;
    float accTime;
    bool startAnimation;

    public void StartAnimation()
    {
		startAnimation = true;
    }

    public void StopAnimation()
    {
		startAnimation = false;
    }

    // Use this for initialization
    void Start()
    {
        if (textures.Length > 0)
        {
            targetRender.sharedMaterial.mainTexture = textures[0];
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (startAnimation && intervel > 0.0f)
        {
            accTime += Time.deltaTime;
            // accTime starts at 0, so the first started frame swaps at once; after that it counts
            // up from minus the interval. With 0.2 and frames of 0.016, the next swap comes twelve
            // frames later, and there is never more than one swap per frame.
            if (accTime >= 0.0f)
            {
                ChangeTexture();
                accTime += -intervel;
            }
        }
    }

    void ChangeTexture()
    {
        if (textures.Length <= 0)
        {
            return;
        }

        targetRender.sharedMaterial.mainTexture = textures[curTextureIndex];
        ++curTextureIndex;
        if (curTextureIndex >= textures.Length)
        {
            curTextureIndex = 0;
        }
    }
}
