/* Stand-in for the licence manager RSLicMan.dll: it knows no registered licence and accepts no start key. */
int RSCheckRegisteredLicense(void) { return 0; }
int RSRegisterStartKey(const char *key) { return 0; }
