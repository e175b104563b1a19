// Stand-in for UnityEngine.Debug (Unity's engine is not available here): the log goes to the console.
using System;

namespace UnityEngine
{
    /// <summary>
    /// isDebugBuild is fixed to false, whereas Unity gives true in the editor; DrawRay draws
    /// nothing.
    /// </summary>
    public static class Debug
    {
        public static bool isDebugBuild
        {
            get { return false; }
        }

        public static void Log(object _message) { Console.WriteLine(_message); }
        public static void Log(object _message, Object _context) { Console.WriteLine(_message); }
        public static void LogWarning(object _message) { Console.WriteLine("Warning: " + _message); }
        public static void LogWarning(object _message, Object _context) { LogWarning(_message); }
        public static void LogError(object _message) { Console.Error.WriteLine("Error: " + _message); }
        public static void LogError(object _message, Object _context) { LogError(_message); }
        public static void LogException(Exception _exception) { Console.Error.WriteLine("Exception: " + _exception); }
        public static void DrawRay(Vector3 _start, Vector3 _direction) { }
        public static void DrawRay(Vector3 _start, Vector3 _direction, Color _color) { }
        public static void DrawRay(Vector3 _start, Vector3 _direction, Color _color, float _duration) { }
    }
}
