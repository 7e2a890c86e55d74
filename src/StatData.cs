/*
 * Serializable pair of a character stat and its integer value.
 */
using UnityEngine;

[System.Serializable]
public class StatData
{
    public CHAR_STAT stat;
    public int value;
}
