/*
 * This component has an empty Start, so it has no effect at runtime.
 */
using UnityEngine;


public class UnityAnalyticsIntegration : MonoBehaviour
{
    void Start ()
    {
        
    }
}
