/*
 * Contract for saving the user's audio source id and streaming its values.
 */
namespace TalriZo.Devices
{
    public interface ISourceSelectionPersistence
    {
        System.IObservable<string> UserSelectionStream();

        void Save(string newSourceId);
    }
}
