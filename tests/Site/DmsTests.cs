/*
 * Drives the running site over HTTP to check attachment upload, download and delete, the product
 * archive list, private chat pushed through SignalR with its history pages, and the report pages
 * with their material bill amounts. Each test signs in through SiteClient, acts through pages,
 * direct events or raw posts, and then checks the HTML or JSON returned as well as the database
 * rows and files on disk. Rows and files are keyed by fresh GUIDs, so runs do not collide. Most
 * tests delete what they created once their checks pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using ALSAREL.Component.Data;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ALSAREL.Tests.Site
{
    /// <summary>Attachments, chat with server push, report proxy.</summary>
    public class DmsTests
    {
        /// <summary>
        /// Page whose direct events serve the attachment grid, download and delete in the
        /// attachment test.
        /// </summary>
        private const string Host = "SiteManagement/NoticeManagement/NoticeAdd.aspx";
        /// <summary>
        /// Form field that carries the chosen file ids, comma-separated, to the download event.
        /// </summary>
        private const string Selected = "wucAttachmentUploaderExtend$gpnlAttachment_selected";

        /// <summary>
        /// Posts with a fresh HttpClient that shares the user's cookie container, so the request
        /// runs in that user's session. Redirects are not followed, so the reply is checked exactly
        /// as the server sent it.
        /// </summary>
        private static HttpResponseMessage Send(SiteClient user, string path, HttpContent content)
        {
            HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = user.Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(SiteClient.Url) };
            return http.PostAsync(path, content).Result;
        }

        /// <summary>
        /// Builds a url-encoded form from alternating name and value arguments. An odd count throws
        /// on the missing last value.
        /// </summary>
        private static HttpResponseMessage PostForm(SiteClient user, string path, params string[] pairs)
        {
            List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < pairs.Length; i += 2) form.Add(new KeyValuePair<string, string>(pairs[i], pairs[i + 1]));
            return Send(user, path, new FormUrlEncodedContent(form));
        }

        /// <summary>
        /// Uploads two files for a new object id, reads them back through the grid, downloads one
        /// raw, two as a zip and one through the file handler, then deletes them one at a time.
        /// </summary>
        [Fact]
        public void Attachments_UploadListDownloadOneOrZipThenDelete()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            string objectId = Guid.NewGuid().ToString();
            MultipartFormDataContent upload = new MultipartFormDataContent();
            upload.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("first " + objectId)), "files", "one.txt");
            upload.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("second")), "files", "two.csv");
            Assert.True(Send(admin, "DMS/AttachmentUploadHandler.aspx?type=0&objectId=" + objectId, upload).IsSuccessStatusCode);

            // The grid read lists the files in upload order; row 0 is one.txt and row 1 is
            // two.csv.
            JObject list = admin.DirectEvent(Host, "sreAttachment.Read", new { hidObjectID = objectId, hidType = "0" });
            Assert.Equal(new[] { "one.txt", "two.csv" }, list["data"].Select(r => (string)r["FILE_NAME"]));
            string one = (string)list["data"][0]["FILE_ID"], two = (string)list["data"][1]["FILE_ID"];
            string path = (string)list["data"][0]["FILE_PATH"];
            // The file is stored under Upload/FILE_PATH as FILE_ID plus the original extension,
            // not under its uploaded name.
            Assert.True(File.Exists(Path.Combine(SiteClient.Root, "Upload", path, one + ".txt")));

            // A single selected id returns the file body itself.
            HttpResponseMessage single = PostForm(admin, Host, "__DirectEvent", "btnDownload.Click", Selected, one);
            Assert.Equal("first " + objectId, single.Content.ReadAsStringAsync().Result);
            // Two ids joined by a comma return an archive instead.
            byte[] zip = PostForm(admin, Host, "__DirectEvent", "btnDownload.Click", Selected, one + "," + two).Content.ReadAsByteArrayAsync().Result;
            string zipText = Encoding.ASCII.GetString(zip);
            // A zip starts with the "PK" signature and keeps its entry names as plain bytes, so an
            // ASCII view is enough to find both names.
            Assert.True(zipText.StartsWith("PK") && zipText.Contains("one.txt") && zipText.Contains("two.csv"));
            Assert.Equal("first " + objectId, admin.Get("UserControls/FileDownloadHandler.ashx?fileName=one.txt&filePath=" + Uri.EscapeDataString(path + "/" + one + ".txt")).Content.ReadAsStringAsync().Result);
            // A filePath that climbs out of the upload folder gets an empty body back.
            Assert.Equal("", admin.Get("UserControls/FileDownloadHandler.ashx?fileName=x&filePath=../Web.config").Content.ReadAsStringAsync().Result);

            // The grid command with a fileID removes both the database row and the stored file, as
            // the next two checks show.
            admin.DirectEvent(Host, "gpnlAttachment.Command", new { hidObjectID = objectId, hidType = "0" }, new { fileID = one });
            Assert.Equal(new[] { two }, DbHelper.Query("select FILE_ID from DMS_ATTACHMENT where OBJECT_ID=@objectId", new { objectId }).Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
            Assert.False(File.Exists(Path.Combine(SiteClient.Root, "Upload", path, one + ".txt")));
            // Removes the second file so the test leaves nothing behind.
            admin.DirectEvent(Host, "gpnlAttachment.Command", new { hidObjectID = objectId, hidType = "0" }, new { fileID = two });
        }

        [Fact]
        public void Archives_OfAProductAreListed()
        {
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            // N format gives 32 hex digits; version is "V" plus the first six, such as "V3f9a1c"
            // when product starts with "3f9a1c".
            string product = Guid.NewGuid().ToString("N"), version = "V" + product.Substring(0, 6);
            DbHelper.Execute("insert into WIS_productfile (path, material_id, version, typeid, create_username, create_time) values ('P', @product, @version, 2, '张三', now())", new { product, version });
            // The archive page renders each version of the product in its own table cell.
            Assert.Contains("<td>" + version + "</td>", admin.Get("WIS/Archives.aspx?objectId=" + product).Content.ReadAsStringAsync().Result);
            DbHelper.Execute("delete from WIS_productfile where material_id=@product", new { product });
        }

        [Fact]
        public void Chat_MessageIsStoredPushedToTheColleagueAndShownInHistory()
        {
            // Two sessions are needed, one to send and one to receive.
            SiteClient admin = SiteClient.SignedIn("admin", "admin123");
            SiteClient zhangsan = SiteClient.SignedIn("ZHANGSAN", "123456");
            // The receiver is addressed by USER_ID from the user table, not by account name.
            string zs = (string)DbHelper.Scalar("select USER_ID from WELVALIA_USERINFO where USER_ACCOUNT='ZHANGSAN'");
            string text = "hello " + Guid.NewGuid().ToString("N");
            // Opens a SignalR connection for the chatHub in the given session and returns the
            // ConnectionId the server hands back.
            Func<SiteClient, string, string> connect = (c, qs) => (string)JObject.Parse(Send(c, "signalr/connect?hubs=chatHub&" + qs, new StringContent("")).Content.ReadAsStringAsync().Result)["ConnectionId"];
            // The receiver joins as a Login connection, which is where new-message notices arrive.
            string frame = connect(zhangsan, "connectionType=Login");
            // The sender joins as a Chat connection aimed at the receiver, and this one receives
            // the echo of its own message.
            string window = connect(admin, "connectionType=Chat&toUserId=" + zs);

            // A SignalR hub call: H names the hub, M the method and A the arguments, here the
            // receiver id and the text.
            string data = new JObject { { "H", "chatHub" }, { "M", "sendPrivateMessage" }, { "A", new JArray(zs, text) } }.ToString();
            // {"R":true} is the hub method's return value. It confirms the send was accepted
            // before any storage or push is checked.
            Assert.Equal("{\"R\":true}", PostForm(admin, "signalr/send", "connectionId", window, "data", data).Content.ReadAsStringAsync().Result);
            // Exactly one row is stored, with sender 'admin' and the receiver's USER_ID.
            Assert.Equal(1L, Convert.ToInt64(DbHelper.Scalar("select count(*) from WELVALIA_MESSAGE where SENDER_USERID='admin' and RECEIVER_USERID=@zs and MESSAGE_CONTENT=@text", new { zs, text })));
            // Messages pushed before a poll are queued, so this poll returns the notice already
            // waiting on the Login connection.
            JObject notify = JObject.Parse(zhangsan.Get("signalr/poll?connectionId=" + frame).Content.ReadAsStringAsync().Result);
            Assert.Equal("remindUserMessageNotify", (string)notify["M"][0]["M"]);
            Assert.Contains(text, (string)notify["M"][0]["A"][1]);
            JObject echo = JObject.Parse(admin.Get("signalr/poll?connectionId=" + window).Content.ReadAsStringAsync().Result);
            // The echo carries the text as its third argument, while the notice above carries it
            // as its second.
            Assert.Equal(new JArray("receivePrivateMessage", text), new JArray(echo["M"][0]["M"], echo["M"][0]["A"][2]));

            string query = "Hubs/chatHistoryUser.aspx?toUserId=" + zs + "&toUserName=ZS";
            // Dates are formatted yyyy-MM-dd to match the MSG_DATE field the history page works
            // with.
            string today = DateTime.Now.ToString("yyyy-MM-dd"), yesterday = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
            // Without a chosen colleague the history page has no date field.
            Assert.DoesNotContain("MSG_DATE", admin.Get("Hubs/chatHistory.aspx").Content.ReadAsStringAsync().Result);
            Assert.Contains(text, (string)admin.DirectEvent(query, "dfMsg.Change", new { MSG_DATE = today })["updates"]["panelMsg"]);
            // The previous-date button steps the date field back one day from today.
            Assert.Contains(yesterday, (string)admin.DirectEvent(query, "btnPreviousDate.Click", new { MSG_DATE = today })["updates"]["dfMsg"]);
            Assert.DoesNotContain(text, (string)admin.DirectEvent(query, "dfMsg.Change", new { MSG_DATE = yesterday })["updates"]["panelMsg"]);
            // Substring(6) drops the six characters of "hello " and searches by the 32-digit
            // suffix alone.
            Assert.Contains(text, (string)admin.DirectEvent(query, "btnSearch.Click", new { MSG_CONTENT = text.Substring(6) })["updates"]["panelMsg"]);
            // The receiver's chat window opened on the sender also shows the message.
            Assert.Contains(text, zhangsan.Get("Hubs/chatWindow.aspx?ID=admin&NAME=admin").Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void Report_ShowsTheStandInServersAnswerAndRecalculatesTheMaterialBill()
        {
            // A client that never signs in, so the report pages must answer without a session.
            SiteClient user = new SiteClient();
            string value = Guid.NewGuid().ToString("N");
            // The report page echoes the reportlet as the title and each parameter as a name and
            // value cell.
            string html = user.Get("Report/Report.aspx?reportlet=SALES.cpt&CUSTOMER=" + value).Content.ReadAsStringAsync().Result;
            Assert.Contains("<title>SALES.cpt</title>", html);
            Assert.Contains("<td>CUSTOMER</td><td>" + value + "</td>", html);
            Assert.Contains("<td>" + value + "</td>", user.Get("Report/RedirectFine.aspx?reportlet=SALES.cpt&CUSTOMER=" + value).Content.ReadAsStringAsync().Result);
            // With format=excel, RedirectFine redirects to the report server path instead of
            // rendering; Location reads the target of that redirect.
            Assert.EndsWith("/WebReport/ReportServer?reportlet=SALES.cpt&format=excel", user.Location("Report/RedirectFine.aspx?reportlet=SALES.cpt&format=excel"));

            // The order line asks for 3 of PROD.
            DbHelper.Execute("insert into MKM_ORDER_DETAIL (P_ID, MATERIAL_ID, MATERIAL_NUM) values (@value, 'PROD', 3)", new { value });
            // Bill tree for the order: root PROD with quantity 1, PART under it with 2, RAW under
            // PART with 5, and OFF under the root with 4 but ACTIVE_FLAG 0.
            DbHelper.Execute("insert into MMS_ORDER_BILL (P_ID, ORDER_ID, PARENT_ID, PARENT_MATERIAL_ID, MATERIAL_ID, MATERIAL_NUM, ACTIVE_FLAG, INSTOCK_FLAG, SEQ_NO) values "
                + "(concat(@value,'0'), @value, null, null, 'PROD', 1, 1, 1, 1), (concat(@value,'1'), @value, concat(@value,'0'), 'PROD', 'PART', 2, 1, 1, 2), "
                + "(concat(@value,'2'), @value, concat(@value,'1'), 'PART', 'RAW', 5, 1, 1, 3), (concat(@value,'3'), @value, concat(@value,'0'), 'PROD', 'OFF', 4, 0, 1, 4)", new { value });
            // Asking for the LIAODAN report recalculates the bill amounts, so the rows above must
            // exist before this request.
            Assert.Contains("<td>ORDER_ID</td><td>" + value + "</td>", user.Get("Report/Report.aspx?reportlet=LIAODAN.cpt&ORDER_ID=" + value).Content.ReadAsStringAsync().Result);
            // Amounts multiply down the tree from the order quantity: PART 3×2=6 and RAW 3×2×5=30.
            // The root and the inactive OFF row get no amount row.
            Assert.Equal(new[] { value + "1=6", value + "2=30" }, DbHelper.Query("select concat(P_ID,'=',AMOUNT) from MMS_ORDER_BILL_NUM where ORDER_ID=@value order by P_ID", new { value })
                .Rows.Cast<System.Data.DataRow>().Select(r => (string)r[0]));
        }
    }
}
