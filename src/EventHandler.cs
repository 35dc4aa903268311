/*
 * A static fertilizer-use event; raising it with no subscribers does nothing.
 */
using System;

public static class EventHandler
{
    public static event Action UseFertilizer; // 使用肥料

    public static void CallUseFertilizer()
    {
        UseFertilizer?.Invoke();
    }
}
