/*
 * Declares the raw calls to the remote live-blog REST service. ScribbleService takes an
 * implementation in its constructor and rejects null.
 */
using EVVEVAN.Sosy.Model.ScribbleRepository;


namespace EVVEVAN.Sosy.Contract
{
    public interface IScribbleRestRepository
    {
        ScribbleModel GetAllEntries(int eventId);
        ScribbleEventModel GetEvent(int eventId);
        ScribbleComment PostComment(int eventId, string userName, string comment, string ip);

        ScribbleUser Authenticate();
    }
}
