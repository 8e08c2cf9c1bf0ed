/*
 * Empty MonoBehaviour whose Start and Update callbacks have no body.
 */
using UnityEngine;

public class LerpBottom : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }
}
