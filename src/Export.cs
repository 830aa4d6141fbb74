/*
 * Exports what the main dialog holds: each procedure follows its dialog's m_pMainDlg back to the
 * main dialog and reads that dialog's handle slots. ExtractMessages pairs the message list with
 * the storage, and clw, ckh and cua drain it into numbered .msg files, attachment files and a mail
 * store. cpv saves only the message the main dialog currently holds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using MailLibrary;

internal unsafe partial class Module1
{
    private static IEnumerable<MapiMessage> ExtractMessages(CEmailRecoveryDlg* dialog)
    {
        PersonalStorage storage = GetStorageFromHandle(&dialog->m_storage);
        // Select is lazy, so each message is extracted only when the caller's loop reaches it,
        // through the storage captured here.
        return GetMessageInfoCollection(&dialog->m_messages).Select(storage.ExtractMessage);
    }

    /// <summary>
    /// Saves each message of the main dialog's list into the output folder, named by its place in
    /// the list.
    /// </summary>
    internal static void clw(CExportListItems* dialog)
    {
        CreateDirectory(dialog->m_strFolder.m_pszData, null);
        string folder = new string(dialog->m_strFolder.m_pszData);
        int number = 0;
        foreach (MapiMessage message in ExtractMessages(dialog->m_pMainDlg))
        {
            // Counting starts at 1, so the list's first message becomes 1.msg and its third 3.msg.
            number++;
            message.Save(Path.Combine(folder, number + ".msg"));
        }
    }

    internal static void ckh(CExportListAttachment* dialog)
    {
        string folder = new string(dialog->m_strFolder.m_pszData);
        foreach (MapiMessage message in ExtractMessages(dialog->m_pMainDlg))
        {
            foreach (MapiAttachment attachment in message.Attachments)
            {
                attachment.Save(Path.Combine(folder, attachment.LongFileName));
            }
        }
    }

    internal static void cpv(CMessageSaveData* dialog)
    {
        GetMapiMessage(&dialog->m_pMainDlg->m_message).Save(new string(dialog->m_strPath.m_pszData));
    }

    internal static void cua(CSaveOffice265* dialog)
    {
        MailsStore store = GetMailsStore(&dialog->m_store);
        foreach (MapiMessage message in ExtractMessages(dialog->m_pMainDlg))
        {
            store.AddMessage(message);
        }
    }
}
