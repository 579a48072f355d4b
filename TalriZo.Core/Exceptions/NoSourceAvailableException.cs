/*
 * Exception with a fixed message, for when no audio source exists on the PC.
 */
using System;

namespace TalriZo.Exceptions
{
    public class NoSourceAvailableException : Exception
    {
        public override string Message { get; } = "No audio source is available on this PC.";
    }
}
