/*
 * Two backup modes; Fast is 0 and Full is 1.
 */
namespace eRecoveryUI_V3
{
    enum UBKTYPE { Fast, Full };
}
