// Stand-in for Unity (UnityEngine.UnityException): the engine's own exception type.

namespace UnityEngine
{
    using System;

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }
}
