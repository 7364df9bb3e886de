using System;

namespace SelbeTro.WebDataExtract.TextRefine
{
    /// <summary>
    /// Thrown when no text refiner has the name asked for.
    /// </summary>
    public class InvalidTextRefineException : ApplicationException
    {
        public InvalidTextRefineException(string refinerName)
            : base("Unknown text refiner: " + refinerName)
        {
        }
    }
}
