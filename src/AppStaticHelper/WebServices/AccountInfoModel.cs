/*
 * Plain record for accounts exchanged with the account web service as JSON. Its property names
 * must match the JSON keys exactly, because System.Text.Json matches names case-sensitively by
 * default. AccountService sends it as the search condition and receives it in replies.
 */
namespace Solredex.CC.AppStaticHelper.WebServices
{
    /// <summary>
    ///     账户 Web 服务的账户记录；头像、名片、Logo 是文件服务器上的 http 地址
    /// </summary>
    public class AccountInfoModel
    {
        /// <summary>
        /// Nullable, so a field left unset stays null and is written as JSON null.
        /// </summary>
        public long? AccountID { get; set; }
        public string UserIdentity { get; set; }
        public string RealName { get; set; }
        public string NickName { get; set; }
        public bool? Sex { get; set; }
        public int? ActiveState { get; set; }
        public long? Creator { get; set; }
        public string Position { get; set; }
        public string Mobile { get; set; }
        public string IM { get; set; }
        public string PersonCountry { get; set; }
        public string PersonArea { get; set; }
        public string PersonCity { get; set; }
        public string PersonAddress { get; set; }
        public string PersonTelephone { get; set; }
        public string PersonEmail { get; set; }
        public string PersonHomepage { get; set; }
        public string CompanyName { get; set; }
        public string CompanyCountry { get; set; }
        public string CompanyArea { get; set; }
        public string CompanyCity { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyTelephone { get; set; }
        public string CompanyFax { get; set; }
        public string CompanyEmail { get; set; }
        public string CompanyHomepage { get; set; }
        public string OperatingRange { get; set; }
        /// <summary>
        /// The three image fields are http address strings. The client model has byte arrays under
        /// other names instead, so copying by property name leaves them out.
        /// </summary>
        public string AvatorPath { get; set; }
        public string CardPath { get; set; }
        public string LogoPath { get; set; }
    }
}
