/*
 * Host whose Content switches between one reused SearchContactControl and a new SearchListControl
 * for each search. The list's return action switches back to the same form, so the criteria
 * entered earlier remain.
 */
using Solredex.CC.AppStaticHelper.WebServices;
using System.Windows;
using System.Windows.Controls;

namespace Solredex.CC.SearchContact
{
    public partial class SearchControl : UserControl
    {

        public SearchControl()
        {
            this.InitializeComponent();

            this.Loaded += SearchControl_Loaded;
        }

        void SearchControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.ShowSearchControl();
        }

        SearchContactControl searchContactControl;

        private void ShowSearchControl()
        {
            if (searchContactControl == null)
            {
                searchContactControl = new SearchContactControl();
            }
            searchContactControl.SearchUserEvent += SearchEvent;
            this.Content = searchContactControl;

        }

        private void SearchEvent(AccountInfoModel searchWhere)
        {
            SearchListControl searchListControl = new SearchListControl();
            // Set before the list becomes the content, because its Loaded handler reads
            // searchWhere to run the first query.
            searchListControl.searchWhere = searchWhere;
            searchListControl.ActionReutun += this.ShowSearchControl;
            this.Content = searchListControl;

        }
    }
}
