/*
 * Holds a title and a message as two settable text properties; the private parameterless
 * constructor leaves both unset.
 */
using System.Resources;

namespace EvdaTra
{
    public class AppExceptionExplanation
    {
        public AppExceptionExplanation(string title, string message)
        {
            this.Title = title;
            this.Message = message;
        }

        private AppExceptionExplanation()
        {
        }

        public string Title { get; set; }
        public string Message { get; set; }
    }

}
