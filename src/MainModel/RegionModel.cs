/*
 * Pair of region ID and name, both held as strings as RegionDAL reads them.
 */
namespace Solredex.CC.MainModel
{
    /// <summary>
    ///     地区（省、市）
    /// </summary>
    public class RegionModel
    {
        public string REGION_ID { get; set; }
        public string REGION_NAME { get; set; }
    }
}
