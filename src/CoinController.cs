/*
 * Raises a parameterless coin-collected event for every subscriber when CoinCollected is called.
 */
using System;
using UnityEngine;

public static class CoinController
{
    public static event Action OnCoinCollected;

    public static void CoinCollected()
    {
        // Invoke the event
        OnCoinCollected?.Invoke();
    }
}
