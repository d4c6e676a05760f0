/* Stand-in for the Windows DLLs the program calls (winmm.dll, user32.dll): an MCI device without sound and a desktop without the dictionary program. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

#define MCIERR_INVALID_DEVICE_NAME 263
#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_FILE_NOT_FOUND 275
#define MCIERR_DEVICE_OPEN 288
#define MCIERR_OUT_OF_MEMORY 264
#define MAX_DEVICES 8

/* The open MCI devices: alias and file. */
static char g_alias[MAX_DEVICES][64];
static char g_file[MAX_DEVICES][1024];

static int find_alias(const char *alias)
{
	for (int i = 0; i < MAX_DEVICES; i++)
		if (g_alias[i][0] && strcmp(g_alias[i], alias) == 0)
			return i;
	return -1;
}

/* open "file" type mpegvideo alias A / play A / close A */
int mciSendString(const char *command, char *buffer, int size, void *hwnd)
{
	char file[1024], alias[64];
	if (buffer && size > 0)
		buffer[0] = 0;
	if (sscanf(command, "open \"%1023[^\"]\" type %*s alias %63s", file, alias) == 2) {
		if (find_alias(alias) >= 0)
			return MCIERR_DEVICE_OPEN;
		for (char *p = file; *p; p++)
			if (*p == '\\')
				*p = '/';
		if (access(file, R_OK) != 0)
			return MCIERR_FILE_NOT_FOUND;
		for (int i = 0; i < MAX_DEVICES; i++) {
			if (!g_alias[i][0]) {
				strcpy(g_alias[i], alias);
				strcpy(g_file[i], file);
				return 0;
			}
		}
		return MCIERR_OUT_OF_MEMORY;
	}
	if (sscanf(command, "play %63s", alias) == 1) {
		int i = find_alias(alias);
		if (i < 0)
			return MCIERR_INVALID_DEVICE_NAME;
		fprintf(stderr, "mciSendString: no sound device, would play %s (%s)\n", g_file[i], alias);
		return 0;
	}
	if (sscanf(command, "close %63s", alias) == 1) {
		int i = find_alias(alias);
		if (i < 0)
			return MCIERR_INVALID_DEVICE_NAME;
		g_alias[i][0] = 0;
		return 0;
	}
	return MCIERR_UNRECOGNIZED_COMMAND;
}

/* user32: no window of the dictionary program and no other program's window is found. */
void *FindWindow(const char *class_name, const char *title) { return 0; }
int PostMessage(void *hwnd, unsigned int msg, void *wparam, void *lparam) { return 0; }
int GetClassName(void *hwnd, char *name, int size) { if (size > 0) name[0] = 0; return 0; }
int EnumWindows(int (*proc)(void *, void *), void *lparam) { return 1; }
int GetWindowText(void *hwnd, char *text, int size) { if (size > 0) text[0] = 0; return 0; }
int IsWindowVisible(void *hwnd) { return 0; }
unsigned int GetWindowThreadProcessId(void *hwnd, unsigned int *pid) { if (pid) *pid = 0; return 0; }
int ShowWindow(void *hwnd, int cmd) { return 0; }
int MoveWindow(void *hwnd, int x, int y, int width, int height, int repaint) { return 0; }
void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, void *extra) { }
