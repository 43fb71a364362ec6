/*
 * Swaps a texture every 0.1 s through the textures array, starting at index 1 and wrapping; a new
 * loop starts on each enable.
 */
using UnityEngine;
using System.Collections;

public class SparkleTex : MonoBehaviour
{
    public UITexture tex;
    public Texture2D[] textures;

    void OnEnable()
    {
        StartCoroutine(Loop());
    }

    IEnumerator Loop()
    {
        int index = 0;

        while (true) {
            yield return new WaitForSeconds(0.1f);

            index = (index + 1) % textures.Length;

            tex.mainTexture = textures[index];
        }
    }
}
