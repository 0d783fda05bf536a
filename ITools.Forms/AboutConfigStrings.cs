/*
 * Key names for the about data that HelpForm reads from XConfig: configname is the section, and
 * the rest name the title, version, build, company and year entries.
 */
namespace ITools.Forms {
  public static class AboutConfigStrings {
    public static readonly string configname = "aboutdata";
    public static readonly string Product = "product";
    public static readonly string ProductTitle = "title";
    public static readonly string ProductVersion = "version";
    public static readonly string VersionBuild = "build";
    public static readonly string Company = "company";
    public static readonly string ReleaseYear = "year";

  }
}
