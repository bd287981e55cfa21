/*
 * Carries an SCPI error id; a message built without an id has a null id and is read as a request
 * to clear errors.
 */
namespace VnaApplication.ViewModel.Messages
{
    public class ErrorMessage
    {

        public int? ScpiErrorId { get; private set; }
        public bool IsClearErrorsMessage { get => ScpiErrorId == null; }



        public ErrorMessage(int errorId)
        {
            ScpiErrorId = errorId;
        }

        public ErrorMessage()
        {
            ScpiErrorId = null;
        }
    }
}
