/*
 * Loads the texture at Resources path "Clothes/<num>" onto this object's UITexture.
 */
using UnityEngine;

public class UniformItem : MonoBehaviour
{
    public void SetUp(int num)
    {
        // The "as" cast yields null when the loaded asset is missing or is not a Texture.
        GetComponent<UITexture>().mainTexture = Resources.Load("Clothes/" + num) as Texture;
    }
}
