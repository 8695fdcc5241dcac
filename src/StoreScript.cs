/*
 * An empty component that imports Unity Purchasing but calls nothing.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreScript : MonoBehaviour
{
    
}
