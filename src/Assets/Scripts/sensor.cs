/*
 * Holds a per-tag flag map for the four box tags, each set to false when the component is
 * constructed.
 */
using System.Collections.Generic;
using UnityEngine;

public class sensor : MonoBehaviour
{
    [SerializeField] private Dictionary<string, bool> tagAvailability;
    
    public sensor()
    {
        tagAvailability = new Dictionary<string, bool>
    {
        { "largeBox", false },
        { "longBox", false },
        { "smallBox", false },
        { "wideBox", false },
    };
    }
}
