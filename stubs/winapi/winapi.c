/* Stand-in for the Windows DLLs the program calls (winmm.dll, user32.dll). */
int mciSendString(const char *command, char *buffer, int size, void *hwnd) { return 0; }
void keybd_event(unsigned char vk, unsigned char scan, int flags, int extra) { }
