// Working replacement of the 2D Toolkit plug-in's sprite base: keeps colour, scale and sprite id, looked up by name in the sprite names its level gives.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>The sprite collection's names in id order, as the level's collection holds them.</summary>
    public string[] spriteNames = new string[0];
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int spriteId;

    /// <summary>The id of the named sprite; 0 when the collection has no such name, as 2D Toolkit answers.</summary>
    public int GetSpriteIdByName(string name)
    {
        int id = System.Array.IndexOf(spriteNames, name);
        if (id < 0)
        {
            Debug.LogError("tk2dBaseSprite: no sprite named " + name + " in " + gameObject.name);
            return 0;
        }
        return id;
    }
}
