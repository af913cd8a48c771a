/*
 * Holds one process-wide object, Upload, to lock on.
 */
namespace Tallafen.Bll
{
    public static class LockObject
    {
        public static object Upload = new object();
    }
}
