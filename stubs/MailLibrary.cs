// Stand-in for the online-account mail store: there is no such server here, so the store is a
// local folder and each added message is kept in it as an .eml file.
using System.IO;
using Aspose.Email.Mapi;

namespace MailLibrary
{
    public class MailsStore
    {
        private readonly string folder;

        public MailsStore(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public void AddMessage(MapiMessage message)
        {
            message.Save(Path.Combine(folder, (Directory.GetFiles(folder).Length + 1) + ".eml"));
        }
    }
}
