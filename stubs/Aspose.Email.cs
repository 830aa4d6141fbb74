// Stand-in for the mail-storage library, which needs a paid licence and is not served here. A
// personal storage here is a folder of .eml files, read and written with MimeKit.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using MimeKit;

namespace Aspose.Email.Storage.Pst
{
    public class PersonalStorage
    {
        private PersonalStorage(string path)
        {
            RootFolder = new FolderInfo(path);
        }

        public FolderInfo RootFolder { get; }

        public static PersonalStorage FromFile(string path)
        {
            return new PersonalStorage(path);
        }

        public MapiMessage ExtractMessage(MessageInfo messageInfo)
        {
            return new MapiMessage(MimeMessage.Load(messageInfo.Path));
        }
    }

    public class FolderInfo
    {
        private readonly string path;

        internal FolderInfo(string path)
        {
            this.path = path;
        }

        public MessageInfoCollection GetContents()
        {
            MessageInfoCollection contents = new MessageInfoCollection();
            contents.AddRange(Directory.GetFiles(path, "*.eml").Order().Select(file => new MessageInfo(file)));
            return contents;
        }
    }

    public class MessageInfo
    {
        internal MessageInfo(string path)
        {
            Path = path;
        }

        internal string Path { get; }
    }

    public class MessageInfoCollection : List<MessageInfo>
    {
    }
}

namespace Aspose.Email.Mapi
{
    public class MapiMessage
    {
        private readonly MimeMessage message;

        internal MapiMessage(MimeMessage message)
        {
            this.message = message;
            Attachments = message.Attachments.OfType<MimePart>().Select(part => new MapiAttachment(part)).ToList();
        }

        public List<MapiAttachment> Attachments { get; }

        public void Save(string path)
        {
            // Writes MIME text, whereas the library's MapiMessage.Save writes the Outlook .msg
            // format.
            message.WriteTo(path);
        }
    }

    public class MapiAttachment
    {
        private readonly MimePart part;

        internal MapiAttachment(MimePart part)
        {
            this.part = part;
        }

        public string LongFileName
        {
            get { return part.FileName; }
        }

        public void Save(string path)
        {
            using FileStream file = File.Create(path);
            part.Content.DecodeTo(file);
        }
    }
}
