using System.Linq;
using Xunit;

namespace IxleMex.Tests
{
    public class ReferenceListTests : ServiceTest
    {
        public ReferenceListTests(ServiceFixture fixture) : base(fixture) { }

        [Fact]
        public void FindAllStatusListsTheStatusRows()
        {
            Db.Exec("INSERT INTO dbo.Status (StatusId, StatusName) VALUES (1, N'باز') INSERT INTO dbo.Status (StatusId, StatusName) VALUES (2, N'بسته')");

            var list = Service.FindAllStatus();

            Assert.Equal(new[] { "باز", "بسته" }, list.OrderBy(s => s.StatusId).Select(s => s.StatusName));
        }
    }
}
