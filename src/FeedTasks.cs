using System.Linq;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Newtonsoft.Json;
using System;
using System.Net;

namespace Shared.Sydero
{
    public class FeedTasks
    {
        public const int GridCount = 5;

        public static void FetchLinks(string userpath, string url, IHockeyHelper hockeyHelper)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    MailSqlite sqlite = new MailSqlite();
                    UserLogin login = sqlite.GetSingle_UserLogin(userpath);
                    HeaderHelper.AddHeader(wc, login);
                    string returnvalue = wc.DownloadString(url);

                    CHLinks jsonResult = JsonConvert.DeserializeObject<CHLinks>(returnvalue);
                    if (jsonResult != null && jsonResult.Headers != null && jsonResult.Links != null)
                    {
                        var deleteresult = sqlite.DeleteData_Links(userpath);
                        var deleteh = sqlite.DeleteData_HLinks(userpath);
                        var result1 = sqlite.InsertorUpdateList_HLinks(jsonResult.Headers, userpath);
                        var result2 = sqlite.InsertorUpdateList_Links(jsonResult.Links, userpath);

                    }
                }
            }
            catch (Exception ex)
            {
                hockeyHelper.TrackEvent("OtherErrors", new Dictionary<string, string> { { "Method", "FetchLinks" }, { "User", Mail.CurrentUser != null ? Mail.CurrentUser.Address : "Null" }, { "Error", ex.Message } });
                throw ex;
            }
        }

        public static List<CLinks> GetClinks(string path, string category)
        {
            List<HLinks> head = new List<HLinks>();
            List<Links> lout = new List<Links>();
            List<CLinks> ret = new List<CLinks>();

            MailSqlite sqlitem = new MailSqlite();
            lout = sqlitem.GetList_LinksByCategory(path, category);
            head = sqlitem.GetList_HLinksByCategory(path, category);

            foreach (var item in head)
            {
                List<Links> kalout = lout.Where(x => !string.IsNullOrEmpty(x.Type) && !string.IsNullOrEmpty(item.Type) && x.Type == item.Type).ToList();
                if(kalout !=null && kalout.Count>0)
                ret.Add(new CLinks { Title = item.Title, Links = kalout });
            }
            return ret;
        }
    }
}
