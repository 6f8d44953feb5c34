/*
 * Shows one page of account search results, nine per page, as UserInfoControl cards in
 * uniformGrid. ShowData queries the account service with the stored criteria and current page. It
 * turns each result into a MainModel.AccountInfoModel with a default avatar and starts an
 * asynchronous avatar download, whose completion handler swaps in the downloaded bytes. It then
 * sets the paging buttons from the returned total. The previous and next buttons change
 * m_currentPage, call ShowData again and play a slide storyboard; the return button hands control
 * back through ActionReutun.
 */
using Solredex.CC.AppStaticHelper;
using Solredex.CC.DigitalHelper;
using Solredex.CC.MainModel;
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Solredex.CC.SearchContact
{
    public partial class SearchListControl : UserControl
    {
        /// <summary>
        /// Set by the hosting control and called when the return button is clicked.
        /// </summary>
        public Action ActionReutun;
        AppStaticHelper.WebServices.AccountInfoModel _searchWhere;
        /// <summary>
        /// Must be set before the control loads, since ShowData dereferences it.
        /// </summary>
        public AppStaticHelper.WebServices.AccountInfoModel searchWhere
        {
            get
            {
                return _searchWhere;
            }
            set
            {
                _searchWhere = value;

            }
        }

        /// <summary>
        /// Total number of matching accounts, refreshed on every query through the service's out
        /// parameter.
        /// </summary>
        private int m_totalNumb = 0;
        /// <summary>
        /// One-based page number; the service call turns it into a zero-based index.
        /// </summary>
        private int m_currentPage = 1;
        Storyboard m_Storyboard_UniformGridUnder;
        Storyboard m_Storyboard_UniformGridOn;
        public SearchListControl()
        {
            this.InitializeComponent();

            this.Loaded += SearchListControl_Loaded;
            // FindResource throws when a key is missing, so both storyboards must be defined in
            // the control's resources.
            this.m_Storyboard_UniformGridUnder = (Storyboard)this.FindResource("Storyboard_UniformGridUnder");
            this.m_Storyboard_UniformGridOn = (Storyboard)this.FindResource("Storyboard_UniformGridOn");

        }

        void SearchListControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ShowData();
        }
        /// <summary>
        ///     数据显示
        /// </summary>
        void ShowData()
        {
            try
            {
                //清除缓存
                uniformGrid.Children.Clear();

                AppStaticHelper.WebServices.AccountService accountService = new AppStaticHelper.WebServices.AccountService();
                // The arguments are the current user's id and token, the criteria and its keyword,
                // the zero-based page index (page 1 gives 0) and the page size 9. m_totalNumb
                // receives the overall count.
                AppStaticHelper.WebServices.AccountInfoModel[] results = accountService.SearchRegisteredAccount(AppStaticData.CurrentUserInfo.AccountID.Value, AppStaticData.CurrentUserInfo.Token, searchWhere, searchWhere.UserIdentity, m_currentPage - 1, 9, out m_totalNumb);
                //判断是否有数据返回，没有数据则显示无搜索结果

                if (results == null || results.Length <= 0)
                {
                    // When the results are null or empty, a single centred message panel takes the
                    // place of the cards.
                    StackPanel nodataPanel = new StackPanel() {
                        Orientation = System.Windows.Controls.Orientation.Horizontal,
                        VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                    };
                    nodataPanel.Children.Add(new TextBlock() { Text = "没有搜索到符合条件的用户！", FontSize = 20 });
                    uniformGrid.Children.Add(nodataPanel);
                }
                //遍历结果返回集
                if (results != null && results.Length > 0)
                {
                    foreach (AppStaticHelper.WebServices.AccountInfoModel resultAccountInfo in results)
                    {
                        // Each service result is copied field by field into the client model that
                        // the card binds to.
                        MainModel.AccountInfoModel accountinfo = new MainModel.AccountInfoModel();
                        accountinfo.AccountID = resultAccountInfo.AccountID;
                        accountinfo.UserIdentity = resultAccountInfo.UserIdentity;
                        accountinfo.RealName = resultAccountInfo.RealName;
                        accountinfo.Sex = resultAccountInfo.Sex;
                        accountinfo.PersonCountry = resultAccountInfo.PersonCountry;
                        accountinfo.PersonArea = resultAccountInfo.PersonArea;
                        accountinfo.PersonCity = resultAccountInfo.PersonCity;
                        accountinfo.PersonAddress = resultAccountInfo.PersonAddress;
                        accountinfo.CompanyName = resultAccountInfo.CompanyName;
                        accountinfo.ActiveState = resultAccountInfo.ActiveState;//激活状态

                        //头像设置
                        accountinfo.AvatorImage = AppStaticHelper.AppStaticData.DefaultAvatorImage;

                        //异步下载头像
                        if (resultAccountInfo.AvatorPath != "" && resultAccountInfo.AvatorPath != null)
                        {
                            #region 头像路径处理
                            try
                            {
                                // Only absolute http avatar paths are downloaded. A relative path
                                // makes the Uri constructor throw, which the catch absorbs, and
                                // other schemes are skipped; in both cases the default avatar
                                // stays.
                                Uri avatorUri = new Uri(resultAccountInfo.AvatorPath);
                                if ("http".Equals(avatorUri.Scheme, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Keeps the avatar's path but points it at the host and port
                                    // of AppStaticData.commonfile. For example, a path /img/a.png
                                    // on another host is fetched as /img/a.png from the commonfile
                                    // host.
                                    UriBuilder builder = new UriBuilder(avatorUri);
                                    builder.Host = new Uri(AppStaticData.commonfile).Host;
                                    builder.Port = new Uri(AppStaticData.commonfile).Port;
                                    // The extension is everything from the last dot, e.g. ".png".
                                    // With no dot, Substring(-1) throws, and the inner catch
                                    // leaves the default avatar while the card is still added.
                                    string extendFile = resultAccountInfo.AvatorPath.Substring(resultAccountInfo.AvatorPath.LastIndexOf("."));
                                    // The temp file name is "Avator" plus the user identity plus
                                    // the extension, with invalid file-name characters replaced,
                                    // so the same account always maps to the same file.
                                    string dowanlFileName =
                                        System.IO.Path.GetTempPath() + ToFileName("Avator" +
                                        accountinfo.UserIdentity +
                                        extendFile);   //通讯获取头像临时目录
                                    WebClient avatorWC = new WebClient();
                                    avatorWC.DownloadFileCompleted += new AsyncCompletedEventHandler(AvatorWC_DownloadFileCompleted);
                                    // The user-state object is the completion handler's only link
                                    // back to this card's model and the downloaded file path.
                                    avatorWC.DownloadFileAsync(builder.Uri, dowanlFileName,
                                        new MainModel.AccountInfoAndFile()
                                        {
                                            AccountInfoModel = accountinfo,
                                            DowanlFileName = dowanlFileName
                                        });
                                }
                            }
                            catch
                            { }
                            #endregion
                        }

                        // The card is added at once with the default avatar; the download may
                        // finish later.
                        UserInfoControl userInfoControl = new UserInfoControl();
                        userInfoControl.DataContext = accountinfo;
                        uniformGrid.Children.Add(userInfoControl);

                    }
                }

                txtblock_PageInfo.Text = string.Format(" 当前第{0}页", m_currentPage);

                // On page 1 the previous button is disabled and shows its disabled brush.
                if (m_currentPage == 1)
                {
                    bnt_On.IsEnabled = false;
                    bnt_On.Background = (System.Windows.Media.ImageBrush)this.Resources["PreviousIsEnterBrush"];
                }
                else
                {
                    bnt_On.Background = (System.Windows.Media.ImageBrush)this.Resources["PreviousBrush"];
                    bnt_On.IsEnabled = true;
                }
                // Next is disabled when nothing matched or this page reaches the total. With 20
                // matches, page 2 gives 18 < 20 and next stays enabled, while page 3 gives 27 >=
                // 20.
                if (m_totalNumb == 0 || (m_currentPage * 9) >= m_totalNumb)
                {
                    bnt_Under.IsEnabled = false;
                    bnt_Under.Background = (System.Windows.Media.ImageBrush)this.Resources["NextIsEnterBrush"];
                }
                else
                {
                    bnt_Under.IsEnabled = true;
                    bnt_Under.Background = (System.Windows.Media.ImageBrush)this.Resources["NextBrush"];
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Replaces each character listed by Path.GetInvalidFileNameChars with '_'; for example, a
        /// '/' in the identity becomes '_'.
        /// </summary>
        private static string ToFileName(string name)
        {
            foreach (char c in System.IO.Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        void AvatorWC_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Marshals onto the control's dispatcher thread before changing a model that a card is
            // bound to.
            this.Dispatcher.Invoke(new Action(
                () =>
                {

                    try
                    {
                        // e.UserState is the AccountInfoAndFile given to DownloadFileAsync; any
                        // other value is ignored.
                        MainModel.AccountInfoAndFile accountInfoModel = e.UserState as MainModel.AccountInfoAndFile;
                        if (accountInfoModel != null)
                        {
                            byte[] avatorbytes = ImageConvert.BindImageByte(accountInfoModel.DowanlFileName);
                            // An empty byte array keeps the default avatar. Exceptions, such as
                            // from reading the file, are swallowed.
                            if (avatorbytes.Length>0)
                            {
                                accountInfoModel.AccountInfoModel.AvatorImage = avatorbytes;
                            }
                        }

                    }
                    catch (Exception)
                    { }

                })
                );
        }

        private void bnt_retutn_Click(object sender, RoutedEventArgs e)
        {
            this.ActionReutun();
        }

        private void bnt_On_Click(object sender, RoutedEventArgs e)
        {
            // The page changes before ShowData so that the query and labels use the new page. The
            // storyboard then animates the newly filled grid.
            m_currentPage--;
            ShowData();
            m_Storyboard_UniformGridOn.Begin();
        }

        private void bnt_Under_Click(object sender, RoutedEventArgs e)
        {
            // Same order as the previous button, moving one page forward.
            m_currentPage++;
            ShowData();
            m_Storyboard_UniformGridUnder.Begin();
        }
    }
}
