/*
 * Tests RegionDAL against the SQLite file Region.dll in the test output folder. The expected
 * counts depend on the data in that file.
 */
using Solredex.CC.MainService;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Solredex.CC.SearchContact.Tests
{
    public class RegionDALTests
    {
        private readonly RegionDAL regionDal = new RegionDAL(Path.Combine(AppContext.BaseDirectory, "Region.dll"));

        [Fact]
        public void ProvincesAreTheProvincialLevelDivisions()
        {
            // The surrounding spaces do no harm because the condition is inserted into the SQL as
            // written.
            var provinces = regionDal.GetListArray("  LEVEL=0  ");

            Assert.Equal(34, provinces.Count);
            Assert.Contains(provinces, p => p.REGION_NAME == "广东省");
        }

        [Fact]
        public void CitiesAreThoseOfTheChosenProvince()
        {
            string guangdong = regionDal.GetListArray("  LEVEL=0  ").Single(p => p.REGION_NAME == "广东省").REGION_ID;
            string beijing = regionDal.GetListArray("  LEVEL=0  ").Single(p => p.REGION_NAME == "北京市").REGION_ID;

            // PARENT_ID is compared as a quoted text literal built from the province's REGION_ID.
            var cities = regionDal.GetListArray(" PARENT_ID='" + guangdong + "'  ");

            Assert.Equal(21, cities.Count);
            Assert.Contains(cities, c => c.REGION_NAME == "深圳市");
            // No rows have Beijing's ID as their parent, so the list is empty.
            Assert.Empty(regionDal.GetListArray(" PARENT_ID='" + beijing + "'  "));
        }
    }
}
