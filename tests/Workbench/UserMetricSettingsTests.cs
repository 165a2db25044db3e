/*
 * Saves an MdUserBaseMetric's settings to a string and loads them back through the string
 * constructor. It also checks that a settings string with text in a numeric place throws.
 */
using TeldaTor.DataObjects.tools.workbench.model;
using Xunit;

namespace Tests.Workbench
{
    public class UserMetricSettingsTests
    {
        [Fact]
        public void SavedMetricSettingsLoadBackWithQuotedTextsAndUnsetCategory()
        {
            MdUserBaseMetric metric = new MdUserBaseMetric();
            metric.setName("queries");
            // Quotes in the display name and a backslash in the description test that saving
            // escapes them and loading restores them exactly; the category is never set and must
            // load as null.
            metric.setDisplayName("Queries, per \"second\"");
            metric.setDescription("a \\ b");
            metric.setCalc(MdUserBaseMetric.CALC_DELTA_PER_SECOND);
            metric.setDecimals(2);

            MdUserBaseMetric loaded = new MdUserBaseMetric(metric.saveSettings());

            Assert.Equal("queries", loaded.getName());
            Assert.Equal("Queries, per \"second\"", loaded.getDisplayName());
            Assert.Null(loaded.getCategory());
            Assert.Equal("a \\ b", loaded.getDescription());
            Assert.Equal(MdUserBaseMetric.CALC_DELTA_PER_SECOND, loaded.getCalc());
            Assert.Equal(2, loaded.getDecimals());
        }

        [Fact]
        public void LoadingSettingsWithATextWhereANumberBelongsFails()
        {
            // In this settings string the text fast stands where a number belongs, so the
            // constructor is expected to throw the fatal user exception instead of loading.
            Assert.Throws<TeldaTor.DataObjectsFatalUserException>(() => new MdUserBaseMetric("queries,\"Q\",,,fast,2"));
        }
    }
}
