//Program.mDownKey の添字 (Program.OnKeyDown と同じ並び)
enum DIK_KEYS
{
    RETURN = 0,
    UP = 1,
    /// <summary>
    /// Indices 2, 4, 5 and 6 are used as plain numbers in Map.KeyDown.
    /// </summary>
    DOWN = 3
}
