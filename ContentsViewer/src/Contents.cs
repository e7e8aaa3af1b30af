/*
 * Loads IContent plugins from a directory and returns the first whose Key equals the requested
 * key, or null if none does.
 */
namespace ZALDEFEN.ContentsViewer.Content {
    public class Contents {
        public static IContent GetContent(string sDirectory, string sContentKey) {
            IContent[] rContents = ZalraRia.Reflection.Plugin<IContent>.GetPlugins(sDirectory, "ZALDEFEN.ContentsViewer.Content.ContentInfo");
            
            foreach (IContent rContent in rContents) {
                // String == compares ordinally and case-sensitively.
                if (sContentKey == rContent.Key) return rContent;
            }
            return null;
        }
    }
}
