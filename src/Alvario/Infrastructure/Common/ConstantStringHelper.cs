/*
 * Fixed caption texts for four choices: close, save changes, save and restart, or cancel.
 */
namespace Alvario.Common
{
    public static class ConstantStringHelper
    {
        public const string Close = "Close";
        public const string SaveChanges = "Save Changes";
        public const string SaveChangesAndRestart = "Save Changes and Restart";
        public const string Cancel = "Cancel";
    }
}
