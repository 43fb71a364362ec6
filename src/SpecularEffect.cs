/*
 * Destroys its own game object when DestroyGameObject is called.
 */
using UnityEngine;

public class SpecularEffect : MonoBehaviour
{
    public TweenPosition tp;

    public void DestroyGameObject()
    {
        Destroy(gameObject);
    }
}
