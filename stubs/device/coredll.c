/* Stand-in for the handheld's coredll.dll: the window and sound calls the program makes. There is
 * no task bar window here, and no sound device, so sounds are taken and not played.
 * Built as libcoredll.so beside the program. */
int FindWindow(const char *className, const char *windowName) { (void)className; (void)windowName; return 0; }
int ShowWindow(int hwnd, int nCmdShow) { (void)hwnd; (void)nCmdShow; return 0; }
int PlaySound(const void *sound, void *hmod, int flags) { (void)sound; (void)hmod; (void)flags; return 1; }
