/*
 * Plain stand-in for the two user32 calls that ZalraRia.Windows.Forms.Hotkey makes
 * (RegisterHotKey, UnregisterHotKey), which do not exist under Mono on Linux. It is mapped in by
 * the dllmap in ZalraRia.dll.config, answers success and never delivers a key press.
 */
int RegisterHotKey(void *hwnd, int id, int modifiers, int key)
{
    return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
    return 1;
}
