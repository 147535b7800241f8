/*
 * An empty MonoBehaviour with only a no-argument constructor.
 */
using UnityEngine;

public class UnityOCCall : MonoBehaviour
{

    public UnityOCCall()
    { 
    }
}
