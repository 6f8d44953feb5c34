/*
 * Search-criteria form. Province and city drop-downs are filled from a local region store, and the
 * city list follows the chosen province. The search button packs the keyword, sex and region into
 * an AccountInfoModel and passes it to whoever is attached to SearchUserEvent. Each region list
 * starts with a "不限" row whose id is null; choosing it means no restriction and becomes null in
 * the criteria.
 */
using Solredex.CC.AppStaticHelper.WebServices;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System;
using Solredex.CC.DigitalHelper;

namespace Solredex.CC.SearchContact
{
    public partial class SearchContactControl : UserControl
    {
        public delegate void SearchUserDelegate(AccountInfoModel searchWhere);
        /// <summary>
        /// This is a public delegate field rather than an event. SearchControl adds its handler
        /// here, and bnt_Select_Click calls it directly.
        /// </summary>
        public SearchUserDelegate SearchUserEvent;


        /// <summary>
        /// Created once in CombboxBind and reused by the province handler to query cities.
        /// </summary>
        MainService.RegionDAL reginDal;

        public SearchContactControl()
        {
            InitializeComponent();
            // Attached before CombboxBind, so setting SelectedIndex to 0 there raises this handler
            // and fills the city list for the first time.
            cbox_province.SelectionChanged += new SelectionChangedEventHandler(cbox_province_SelectionChanged);
            //填充下拉菜单
            CombboxBind();
        }
        private void CombboxBind()
        {
            // The region data file sits in the folder held by the ApplicationExecutionPath
            // application property, which must be set before this control is created.
            reginDal = new MainService.RegionDAL(Application.Current.Properties["ApplicationExecutionPath"] + "\\Region.dll");

            // Top-level regions are the rows matching the condition LEVEL=0, which is passed as
            // text to GetListArray.
            var provinceList = reginDal.GetListArray("  LEVEL=0  ");
            provinceList.Insert(0,
                new MainModel.RegionModel()
                {
                    REGION_ID = null,
                    REGION_NAME = "不限"
                }
                );
            cbox_province.SelectedValuePath = ("REGION_ID");
            cbox_province.DisplayMemberPath = ("REGION_NAME");
            cbox_province.ItemsSource = provinceList;
            cbox_province.SelectedIndex = 0;
        }

        private void cbox_province_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any exception while loading cities is swallowed, leaving the city list as it was.
            try
            {
                string parentid = DigitalConvert.ToString(cbox_province.SelectedValue, "");
                if (!string.IsNullOrEmpty(parentid))
                {
                    // Single quotes in the id are doubled so the value stays inside the quoted
                    // literal of the condition.
                    var cityList = reginDal.GetListArray(" PARENT_ID='" + parentid.Replace("'", "''") + "'  ");
                    cityList.Insert(0,
                new MainModel.RegionModel()
                {
                    REGION_ID = null,
                    REGION_NAME = "不限"
                }
                );
                    cbox_city.SelectedValuePath = ("REGION_ID");
                    cbox_city.DisplayMemberPath = ("REGION_NAME");
                    cbox_city.ItemsSource = cityList;
                    cbox_city.SelectedIndex = 0;
                }
                else
                {

                    cbox_city.SelectedValuePath = ("REGION_ID");
                    cbox_city.DisplayMemberPath = ("REGION_NAME");
                    // With no province id, the city list holds only the placeholder row.
                    cbox_city.ItemsSource = new List<MainModel.RegionModel>()
                    {
                        new MainModel.RegionModel()
                        {
                            REGION_ID = null,
                            REGION_NAME = "不限"
                        }
                    };
                    cbox_city.Text = "不限";
                }

            }
            catch (Exception)
            {

                
            }
        }

        private void bnt_Select_Click(object sender, RoutedEventArgs e)
        {
            bnt_Select.IsEnabled = false;
            AccountInfoModel searchWhere = new AccountInfoModel();
            searchWhere.UserIdentity = this.txt_SelectValue.Text.Trim();
            // Each sex option is a ComboBoxItem whose Tag text is parsed as a boolean; a null Tag
            // leaves sex unfiltered.
            object sex = ((System.Windows.Controls.ComboBoxItem)this.cbox_sex.SelectedItem).Tag;
            if (sex != null)
            {
                searchWhere.Sex = DigitalConvert.ToBool(DigitalConvert.ToString(sex, ""), false);
            }
            else
            {
              searchWhere.Sex=  null;
            }
            searchWhere.PersonCountry = "";
            // Index 0 is the placeholder and becomes null, meaning no filter. Any other choice
            // sends the displayed region name, not its id.
            searchWhere.PersonArea =cbox_province.SelectedIndex==0?null: cbox_province.Text;
            searchWhere.PersonCity = cbox_city.SelectedIndex == 0 ? null : cbox_city.Text;

            // The call is synchronous, so the button is re-enabled only after the subscriber has
            // returned.
            this.SearchUserEvent(searchWhere);
            bnt_Select.IsEnabled = true;
        }

    }
}
