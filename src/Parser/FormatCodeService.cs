using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Parser
{
    /// <summary>
    /// Service for formatting code.
    /// </summary>
    /// <remarks>
    /// Default realization does not perform any formatting.
    /// </remarks>
    public class FormatCodeService : GlobalService
    {
        /// <summary>
        /// Format input code.
        /// </summary>
        /// <param name="code">Code to format.</param>
        /// <returns>Formatted code.</returns>
        public virtual string Format(string code)
        {
            // Returns the input unchanged; subclasses override this to do the formatting.
            return code;
        }
    }
}
