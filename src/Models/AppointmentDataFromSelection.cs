/*
 * Works out whose calendar a selected view belongs to. It records that owner's address and display
 * name, plus the signed-in user's name, in static fields, so each new instance overwrites the
 * values the previous one left. The owner address is read out of the folder's binary store ID.
 * When that yields nothing, the current user's Exchange primary SMTP address or plain address is
 * used instead. A throwaway mail item turns the address into a recipient to obtain its display
 * name.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Linq;
using QuaroTro.Helpers;
using QuaroTro.Handlers;
using log4net;
using static QuaroTro.Handlers.MeetingHandler;

namespace QuaroTro.Models
{
    public sealed class AppointmentDataFromSelection
    {
        private ILog log;
        public static CalendarView calendarView;

        public static string ScheduleFor;
        public static string Name;
        public static string CurrentUserName;
        public static string mailOwnerEntry;

        public static Items items;
        MailItem myItem;
        Recipient myRecipient;


        public AppointmentDataFromSelection(CalendarView calView, MAPIFolder folder)
        {
            log = LogHelper.GetLogger();
            items = folder.Items;

            // Only the return value is used; the out parameter holds the same string.
            mailOwnerEntry  = TryGetSmtpAddress(folder, out _);

            calendarView = calView;
            myItem = calView.Application.CreateItem(OlItemType.olMailItem);
            if (string.IsNullOrEmpty(mailOwnerEntry))
            {
                log.Info("mailOwnerEntry is empty, take from primary");
                mailOwnerEntry = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Type == "EX" ? Globals.ThisAddIn.Application.Session.CurrentUser
                                    .AddressEntry.GetExchangeUser().PrimarySmtpAddress : Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Address;

            }

            // Name comes from the resolved owner address, while CurrentUserName always comes from the
            // signed-in user.
            myRecipient = myItem.Recipients.Add(mailOwnerEntry);
           




            Name = myRecipient.AddressEntry.Name;
            CurrentUserName = Globals.ThisAddIn.Application.Session.CurrentUser.AddressEntry.Name;
            ScheduleFor = mailOwnerEntry;

            log.Info("AppointmentDataFromSelection(),mailOwnerEntry: " + mailOwnerEntry+ "\nName: "+Name+" \nCurrentUserName="+ CurrentUserName+ "\n selected startTime: "+ calView.SelectedStartTime.ToString() +" ");

        }


        private string TryGetSmtpAddress(MAPIFolder folder, out string smtpAddress)
        {
            smtpAddress = null;
            // The store ID arrives as hex text; a mismatch in the fixed header values checked
            // below makes the method return null.
            byte[] storeId = HexToBytes(folder.StoreID);

            if (BitConverter.ToUInt64(storeId, 4) != 0x1A10E50510BBA138 ||
                BitConverter.ToUInt64(storeId, 12) != 0xC2562A2B0008BBA1)
            {
                return null;
            }

            // Finds the first zero byte at or after index 60, then the next zero after that;
            // IndexOf returns -1 when nothing is found, so an index can fall back to 0.
            int entryIdIndex = Array.IndexOf<byte>(storeId, 0, 60) + 1;
            int mailBoxEntryIndex = Array.IndexOf<byte>(storeId, 0, entryIdIndex) + 1;


            if (BitConverter.ToUInt32(storeId, mailBoxEntryIndex) != 0xF43246E9)
            {
                return null;
            }


            // The stored offset is relative to mailBoxEntryIndex, so an offset of 20 means the
            // string starts 20 bytes past that index.
            uint addressOffset = BitConverter.ToUInt32(storeId, mailBoxEntryIndex + 12);
            smtpAddress = BytesToUnicode(storeId, mailBoxEntryIndex + (int)addressOffset);

            return smtpAddress;
        }

        /// <summary>
        /// Reads two hex digits per byte, e.g. "0A1F" gives {0x0A, 0x1F}; an odd final character is
        /// ignored.
        /// </summary>
        static byte[] HexToBytes(string input)
        {
            int arraySize = input.Length / 2;
            byte[] array = new byte[arraySize];
            for (int i = 0; i < arraySize; i++)
            {
                array[i] = Convert.ToByte(input.Substring(i * 2, 2), 16);
            }
            return array;
        }

        /// <summary>
        /// Decodes two-byte chars in machine byte order until a zero char or the array end, e.g.
        /// bytes 0x61,0x00,0x62,0x00,0x00,0x00 give "ab"; an odd trailing byte is ignored.
        /// </summary>
        static string BytesToUnicode(byte[] value, int startIndex)
        {
            int arraySize = (value.Length - startIndex) / 2;
            char[] chars = new char[arraySize];

            for (int i = 0; i < arraySize; i++)
            {
                chars[i] = BitConverter.ToChar(value, startIndex + (i * 2));

                if (chars[i] == (char)0)
                {
                    return new string(chars, 0, i);
                }
            }

            return new string(chars);
        }
    }
}
