/*
 * Global table prefix and schema read when the module's tables are configured.
 */
namespace Zalvotia.Ics.LedScreen;

public static class LedScreenDbProperties
{
    public static string DbTablePrefix { get; set; } = "App";

    public static string DbSchema { get; set; } = null;
}
