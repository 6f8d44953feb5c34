/*
 * Unit tests of the DigitalHelper conversions and the reflection copy. They need no server or data
 * file, only a path that does not exist.
 */
using Solredex.CC.DigitalHelper;
using Xunit;
using ServiceAccount = Solredex.CC.AppStaticHelper.WebServices.AccountInfoModel;

namespace Solredex.CC.SearchContact.Tests
{
    public class DigitalHelperTests
    {
        [Fact]
        public void SexCriterionAndProvinceResetReadTheComboBoxValues()
        {
            // the sex combo box's Tags, and anything else
            Assert.True(DigitalConvert.ToBool(DigitalConvert.ToString("True", ""), false));
            // "False" parses whatever the default is.
            Assert.False(DigitalConvert.ToBool(DigitalConvert.ToString("False", ""), true));
            // Text that is not a boolean returns the supplied default.
            Assert.True(DigitalConvert.ToBool("不限", true));
            // 不限 has no REGION_ID: the city list is reset
            Assert.Equal("", DigitalConvert.ToString(null, ""));
        }

        [Fact]
        public void UnreadableDownloadGivesNoImage()
        {
            // A missing file gives an empty array rather than an exception.
            Assert.Empty(ImageConvert.BindImageByte("/nonexistent/Avator.png"));
        }

        [Fact]
        public void CopyObject2VoCopiesTheServiceRecordIntoTheClientModel()
        {
            // AvatorPath has no same-named property in the client model, so it is not copied.
            ServiceAccount source = new ServiceAccount() { AccountID = 7, RealName = "吴九", Sex = false, Creator = null, PersonCity = "深圳市", AvatorPath = "http://x/a.png" };
            MainModel.AccountInfoModel target = new MainModel.AccountInfoModel() { Creator = 3, NickName = "旧" };

            Generic.copyObject2Vo(source, target);

            Assert.Equal(7, target.AccountID);
            Assert.Equal("吴九", target.RealName);
            Assert.False(target.Sex);
            // A null source value overwrites the target's 3.
            Assert.Null(target.Creator);
            // NickName was never set on the source, yet its null still replaces "旧", because every
            // matching readable property is copied whether set or not.
            Assert.Null(target.NickName);
            Assert.Equal("深圳市", target.PersonCity);
        }
    }
}
