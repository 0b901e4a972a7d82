/*
 * An empty serializable class that holds no data or behavior.
 */
using System;

namespace PinAway.GameState
{
    [Serializable]
    public class GameState
    {
    }
}
