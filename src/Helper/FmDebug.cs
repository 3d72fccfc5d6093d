using System.Diagnostics;

namespace LorroMex.Helper
{
    /// <summary>
    /// Debug output through the Unity console, only when the caller's debug flag is set. Each line
    /// starts with the calling method's name.
    /// </summary>
    public class FmDebug
    {
        public static void LogMethodStart(bool debug)
        {
            if (debug)
                Write("Start");
        }

        public static void LogMethod(bool debug, string format, params object[] args)
        {
            if (debug)
                Write(string.Format(format, args));
        }

        public static void Log(bool debug, string format, params object[] args)
        {
            if (debug)
                Write(string.Format(format, args));
        }

        private static void Write(string text)
        {
            // Frame 0 is Write, 1 the public method, 2 its caller.
            var method = new StackFrame(2).GetMethod();
            UnityEngine.Debug.Log(string.Format("{0}.{1}(): {2}", method.DeclaringType.Name, method.Name, text));
        }
    }
}
