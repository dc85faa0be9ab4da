/*
 * Checks how URL splits a page from its query string, edits parameters and writes them back, and
 * how PagingURL reads po and rpp with their fallbacks. The constructor calls Prepare so the
 * configuration system stays the client one.
 */
using Acme.EFExample;
using Xunit;

namespace AcmeEFExample.Tests
{
    public class URLTests
    {
        public URLTests()
        {
            TestDatabase.Prepare();
        }

        [Fact]
        public void ParsesEditsAndWritesBackAUrl()
        {
            var url = new URL("list.aspx?id=12&color=red");
            Assert.Equal("list.aspx", url.Page);
            // Lookup ignores case, so "ID" finds id.
            Assert.Equal("12", url.Parameters.GetValue("ID"));
            Assert.Equal("list.aspx?id=12&color=red", url.GetURL());

            // An empty value drops the parameter from the written URL, and a new parameter is
            // appended at the end.
            url.Parameters.SetValue("color", "");
            url.Parameters.SetValue("sort", "name");
            Assert.False(url.Parameters.Contains("color"));
            Assert.Equal("list.aspx?id=12&sort=name", url.ToString());
            Assert.Equal("none", url.Parameters.GetValue("missing", "none"));

            // %26, %3d and + decode to &, = and a space, and %c3%bc is UTF-8 for ü; the written
            // URL keeps the original encoding.
            var encoded = new URL("find.aspx?q=a%26b%3dc+d&city=Z%c3%bcrich");
            Assert.Equal("a&b=c d", encoded.Parameters.GetValue("q"));
            Assert.Equal("Z\u00fcrich", encoded.Parameters.GetValue("city"));
            Assert.Equal("find.aspx?q=a%26b%3dc+d&city=Z%c3%bcrich", encoded.ToString());
        }

        [Fact]
        public void CloneSharesParametersWhilePagingCloneCopiesThem()
        {
            var url = new URL("a.aspx?x=1");
            // The copy is expected to hold the same parameter objects: its value edit shows in the
            // original, but removing x from the copy leaves the original's list intact.
            var copy = (URL)url.Clone();
            copy.Parameters["x"].Value = "2";
            copy.Parameters.Remove("x");
            Assert.Equal("a.aspx?x=2", url.ToString());

            var paging = new PagingURL("a.aspx?po=3");
            var pagingCopy = (PagingURL)paging.Clone();
            pagingCopy.PageOffset = 4;
            Assert.Equal(3, paging.PageOffset);
            Assert.Equal(4, pagingCopy.PageOffset);
        }

        [Fact]
        public void PagingValuesFallBackWhenMissingOrInvalid()
        {
            // po=abc does not parse and rpp=0 is expected to fall back as well, to 1 and 10.
            var url = new PagingURL("customers.aspx?po=abc&rpp=0");
            Assert.Equal(1, url.PageOffset);
            Assert.Equal(10, url.RecordsPerPage);

            url.PageOffset = 2;
            url.RecordsPerPage = 25;
            Assert.Equal("customers.aspx?po=2&rpp=25", url.GetURL());
        }
    }
}
