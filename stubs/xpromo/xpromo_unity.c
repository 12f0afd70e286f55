/* Stands in for the native cross-promotion library xpromo_unity that xpromo.cs calls through
 * DllImport. Game.csproj compiles it with the machine's cc into the output folder as
 * libxpromo_unity.so. Only the calls that the game makes are here, and each returns as the
 * library does on a device with no promotion service to reach: nothing is shown. */

void xpromoTellAFriend(void)
{
}
