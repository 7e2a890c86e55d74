/*
 * Declares one callback, Refresh_LocalText, that receives an ELANGUAGE; being internal, it can
 * only be implemented inside this assembly.
 */
using UnityEngine;

internal interface ILocalization
{
    void Refresh_LocalText(ELANGUAGE language);
}
