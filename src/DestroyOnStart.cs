/*
 * Removes its own GameObject as soon as it awakes.
 */
using UnityEngine;

public class DestroyOnStart : MonoBehaviour
{
    void Awake()
    {
        Destroy(this.gameObject);
    }
}
