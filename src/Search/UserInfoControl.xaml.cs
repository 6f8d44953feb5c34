/*
 * Code-behind for a Border whose DataContext is an AccountInfoModel, with two button handlers. The
 * info button fetches the full account through AccountService and copies its fields onto that same
 * bound model. It then starts up to three background downloads (avatar, card, logo) into temp
 * files and opens a detail window on the model at once. Completion handlers swap the default image
 * bytes for the downloaded ones when they finish. The add button checks the shared
 * AppStaticData.GroupFriendList under a lock, asks the service to add the friend, and appends a
 * fresh model to the first group on success.
 */
using Solredex.CC.AppStaticHelper;
using Solredex.CC.AppStaticHelper.WebServices;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;
using Solredex.CC.PromptAppWindow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Globalization;
using AccountInfoModel = Solredex.CC.MainModel.AccountInfoModel;

namespace Solredex.CC.SearchContact
{
    /// <summary>
    /// UserInfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfoControl : System.Windows.Controls.Border
    {
        public UserInfoControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Writes onto the DataContext instance itself, so this control and the detail window
        /// opened below share one model. A DataContext that is not an AccountInfoModel leaves model
        /// null, and the next line throws with no catch here.
        /// </summary>
        private void bnt_UserInfo_Click(object sender, RoutedEventArgs e)
        {
            AccountService service = new AccountService();
            var model = this.DataContext as AccountInfoModel;
            // Passes the current user's id and token plus the target id; .Value throws if either
            // id is null. A null result skips everything below, including the window.
            var accountInfo = service.GetAccountInfoByID(AppStaticData.CurrentUserInfo.AccountID.Value, AppStaticData.CurrentUserInfo.Token, model.AccountID.Value);
            if (accountInfo != null)
            {
                model.ActiveState = accountInfo.ActiveState;
                model.CompanyAddress = accountInfo.CompanyAddress;
                model.CompanyArea = accountInfo.CompanyArea;
                model.CompanyCity = accountInfo.CompanyCity;
                model.CompanyCountry = accountInfo.CompanyCountry;
                model.CompanyEmail = accountInfo.CompanyEmail;
                model.CompanyFax = accountInfo.CompanyFax;
                model.CompanyHomepage = accountInfo.CompanyHomepage;
                model.CompanyName = accountInfo.CompanyName;
                model.CompanyTelephone = accountInfo.CompanyTelephone;
                model.IM = accountInfo.IM;
                model.Mobile = accountInfo.Mobile;
                model.NickName = accountInfo.NickName;
                model.OperatingRange = accountInfo.OperatingRange;
                model.PersonAddress = accountInfo.PersonAddress;
                model.PersonArea = accountInfo.PersonArea;
                model.PersonCity = accountInfo.PersonCity;
                model.PersonCountry = accountInfo.PersonCountry;
                model.PersonEmail = accountInfo.PersonEmail;
                model.PersonHomepage = accountInfo.PersonHomepage;
                model.PersonTelephone = accountInfo.PersonTelephone;
                model.Position = accountInfo.Position;
                model.Sex = accountInfo.Sex;
                model.RealName = accountInfo.RealName;
                // Images start as the shared defaults. Downloads started below may replace them
                // later, so the window can first show defaults and then update.
                model.AvatorImage = AppStaticData.DefaultAvatorImage;
                model.CardImage = AppStaticData.DefaultCardImage;
                model.LogoImage = AppStaticData.DefaultLogoImage;
                // Creator is copied only when the current user created the fetched account;
                // otherwise the model keeps whatever Creator it already had.
                if (accountInfo.Creator == AppStaticData.CurrentUserInfo.AccountID)
                {
                    model.Creator = accountInfo.Creator;
                }
                // The three image blocks share one pattern. The path is parsed, and only the
                // "http" scheme (case-insensitive, so not https) goes on. Host and port are
                // replaced with those of AppStaticData.commonfile while path and query are kept.
                // Any exception, such as a malformed URI, is swallowed, and that image stays at
                // its default.
                if (accountInfo.AvatorPath != "" && accountInfo.AvatorPath != null)
                {
                    try
                    {
                        Uri serviceUri = new Uri(accountInfo.AvatorPath);
                        if ("http".Equals(serviceUri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                        {
                            UriBuilder uriBuilder = new UriBuilder(serviceUri);
                            uriBuilder.Host = new Uri(AppStaticData.commonfile).Host;
                            uriBuilder.Port = new Uri(AppStaticData.commonfile).Port;

                            // Takes the text from the last dot, e.g. ".../photo.png" gives ".png".
                            // A path with no dot makes LastIndexOf return -1, Substring throws,
                            // and the empty catch skips this image.
                            string typeName = accountInfo.AvatorPath.Substring(accountInfo.AvatorPath.LastIndexOf("."));
                            // GetTempPath ends in a separator, so UserIdentity 42 gives
                            // "<temp>Avator42.png". The same name is reused each time this account
                            // is viewed, so a later download overwrites the earlier file.
                            string fileName = System.IO.Path.GetTempPath() + "Avator" + model.UserIdentity + typeName;

                            WebClient AvatorWC = new WebClient();
                            AvatorWC.DownloadFileCompleted += AvatorWC_DownloadFileCompleted;
                            // The user state carries the model and file path, so the handler knows
                            // which model to update and which file to read. The subscribed handler
                            // runs once the download ends, whether it succeeded or not.
                            AvatorWC.DownloadFileAsync(uriBuilder.Uri, fileName, new AccountInfoAndFile() { AccountInfoModel = model, DowanlFileName = fileName });
                        }
                    }
                    catch 
                    { }
                }
                if (accountInfo.CardPath != "" && accountInfo.CardPath != null)
                {
                    try
                    {
                        Uri serviceUri = new Uri(accountInfo.CardPath);
                        if ("http".Equals(serviceUri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                        {
                            UriBuilder uriBuilder = new UriBuilder(serviceUri);
                            uriBuilder.Host = new Uri(AppStaticData.commonfile).Host;
                            uriBuilder.Port = new Uri(AppStaticData.commonfile).Port;

                            string typeName = accountInfo.CardPath.Substring(accountInfo.CardPath.LastIndexOf("."));
                            string fileName = System.IO.Path.GetTempPath() + "Card" + model.UserIdentity + typeName;

                            WebClient CardWC = new WebClient();
                            CardWC.DownloadFileCompleted += CardWC_DownloadFileCompleted;
                            CardWC.DownloadFileAsync(uriBuilder.Uri, fileName, new AccountInfoAndFile() { AccountInfoModel = model, DowanlFileName = fileName });
                        }
                    }
                    catch
                    { }

                }
                if (accountInfo.LogoPath != "" && accountInfo.LogoPath != null)
                {
                    try
                    {
                        Uri serviceUri = new Uri(accountInfo.LogoPath);
                        if ("http".Equals(serviceUri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                        {
                            UriBuilder uriBuilder = new UriBuilder(serviceUri);
                            uriBuilder.Host = new Uri(AppStaticData.commonfile).Host;
                            uriBuilder.Port = new Uri(AppStaticData.commonfile).Port;

                            string typeName = accountInfo.LogoPath.Substring(accountInfo.LogoPath.LastIndexOf("."));
                            string fileName = System.IO.Path.GetTempPath() + "Logo" + model.UserIdentity + typeName;

                            WebClient LogoWC = new WebClient();
                            LogoWC.DownloadFileCompleted += LogoWC_DownloadFileCompleted;
                            LogoWC.DownloadFileAsync(uriBuilder.Uri, fileName, new AccountInfoAndFile() { AccountInfoModel = model, DowanlFileName = fileName });
                        }
                    }
                    catch
                    { }
                }
                // The window opens immediately; it does not wait for the downloads.
                UserInfoDetailedWindow UserInfoDetailed = new UserInfoDetailedWindow() { Title = model.RealName + "详细资料", DataContext = model };
                UserInfoDetailed.Show();
            }

        }
        /// <summary>
        /// Applies a finished avatar download. The work runs through Dispatcher.Invoke, so the
        /// model is updated on this control's UI thread. BindImageByte reads the temp file. An
        /// empty result keeps the default image, and any exception, including a null result, is
        /// swallowed and also keeps it.
        /// </summary>
        private void AvatorWC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    AccountInfoAndFile AccountInfoAndFile = (e.UserState as AccountInfoAndFile);
                    if (AccountInfoAndFile != null)
                    {
                        byte[] img = ImageConvert.BindImageByte(AccountInfoAndFile.DowanlFileName);
                        if (img.Length > 0)
                        {
                            AccountInfoAndFile.AccountInfoModel.AvatorImage = img;
                        }
                    }
                }
                catch (Exception) { }
            }));
        }
        /// <summary>
        /// Same steps as the avatar handler, but the bytes go to CardImage.
        /// </summary>
        private void CardWC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    AccountInfoAndFile AccountInfoAndFile = (e.UserState as AccountInfoAndFile);
                    if (AccountInfoAndFile != null)
                    {
                        byte[] img = ImageConvert.BindImageByte(AccountInfoAndFile.DowanlFileName);
                        if (img.Length > 0)
                        {
                            AccountInfoAndFile.AccountInfoModel.CardImage = img;
                        }
                    }
                }
                catch (Exception) { }
            }));


        }
        /// <summary>
        /// Same steps as the avatar handler, but the bytes go to LogoImage.
        /// </summary>
        private void LogoWC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    AccountInfoAndFile AccountInfoAndFile = (e.UserState as AccountInfoAndFile);
                    if (AccountInfoAndFile != null)
                    {
                        byte[] img = ImageConvert.BindImageByte(AccountInfoAndFile.DowanlFileName);
                        if (img.Length > 0)
                        {
                            AccountInfoAndFile.AccountInfoModel.LogoImage = img;
                        }
                    }
                }
                catch (Exception) { }
            }));
        }

        /// <summary>
        /// Adds the displayed account as a friend of the current user. The whole body is wrapped in
        /// a catch that ignores every exception, so failures such as a null model or a service
        /// error end silently.
        /// </summary>
        private void bnt_AddUser_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var model = this.DataContext as AccountInfoModel;
                // This is a nullable comparison: equal ids, or both ids null, count as adding
                // oneself.
                if (model.AccountID == AppStaticData.CurrentUserInfo.AccountID)
                {
                    WarningWindow warn = new WarningWindow();
                    warn.Owner = Application.Current.MainWindow;
                    warn.SetWarningText("无法添加自己！");
                    warn.ShowDialog();
                    return;
                }
                else
                {
                    // Locks the shared group list while it is searched and changed. The dialogs
                    // below open inside the lock, so other threads locking this list wait until
                    // the dialog is closed.
                    lock (AppStaticData.GroupFriendList)
                    {
                        foreach (var item in AppStaticData.GroupFriendList)
                        {
                            // Each group is searched for the first entry with the same AccountID.
                            AccountInfoModel o = item.FriedList.FirstOrDefault(m => m.AccountID == model.AccountID);
                            if (o != null)
                            {
                                // A match in a group with a negative id does not block the add.
                                // The entry is removed and the search stops, so later groups are
                                // not checked, and the account is then re-added to group 0. For
                                // example, a hit in group -1 moves the account to the first group.
                                if ((item.GroupID<0)&&(item.GroupID!=null))
                                {
                                    item.FriedList.Remove(o);
                                    break;
                                }
                                // A match in any other group, including one with a null id, counts
                                // as a duplicate and ends the handler.
                                WarningWindow warn = new WarningWindow();
                                warn.Owner = Application.Current.MainWindow;
                                warn.SetWarningText("已经在您的好友，不能重复添加！");
                                warn.ShowDialog();
                                return;
                            }
                        }
                        AccountService service = new AccountService();

                        // A return value of 0 is treated as success; any other value shows the
                        // failure message.
                        int isAbide = service.AddFriendCard(AppStaticData.CurrentUserInfo.AccountID.Value, AppStaticData.CurrentUserInfo.Token, null, model.AccountID.Value);
                        if (isAbide == 0)
                        {
                            AccountInfoModel addmodel = new AccountInfoModel();
                            // Fetches fresh details and copies them into a new model. The new
                            // model is not the instance bound to this control, and it gets the
                            // default images.
                            var accountInfo = service.GetAccountInfoByID(AppStaticData.CurrentUserInfo.AccountID.Value, AppStaticData.CurrentUserInfo.Token, model.AccountID.Value);
                            Generic.copyObject2Vo(accountInfo, addmodel);
                            addmodel.AvatorImage = AppStaticData.DefaultAvatorImage;
                            addmodel.LogoImage = AppStaticData.DefaultLogoImage;
                            addmodel.CardImage = AppStaticData.DefaultCardImage;
                            // The new entry always goes to the first group. An empty
                            // GroupFriendList throws here after the service call has already
                            // succeeded, and the outer catch hides that exception.
                            AppStaticData.GroupFriendList[0].FriedList.Add(addmodel);
                            // The group that just received the entry is passed on so its display
                            // can be refreshed.
                            TreeViewInfoHelper.RefreshShowGroupName(AppStaticData.GroupFriendList[0]);
                            WarningWindow warn = new WarningWindow();
                            warn.Owner = Application.Current.MainWindow;
                            warn.SetWarningText("添加成功！");
                            warn.ShowDialog();
                        }
                        else
                        {
                            WarningWindow warn = new WarningWindow();
                            warn.Owner = Application.Current.MainWindow;
                            warn.SetWarningText("添加失败！");
                            warn.ShowDialog();
                        }

                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
