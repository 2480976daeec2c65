/* Stand-in for Windows' User32.dll under Mono on Linux: not the real thing.
 * ListViewEx (EventReader.Controls) P/Invokes User32.dll's SendMessage for list-view group
 * messages (LVM_SETGROUPINFO), which Mono's managed Windows Forms has no native control for.
 * Built as libUser32.so beside EventScavenger.exe, where Mono looks for "User32.dll"; the
 * message is ignored and 0 returned, as a window that does not handle it would. */
int SendMessage(void *hWnd, int msg, int wParam, void *lParam)
{
    return 0;
}
