namespace App.Core
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;

    internal sealed partial class BigMath
    {
        internal sealed partial class ExportState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public BigMath.ReportDocument BuildReport(bool hexHandler, bool formatHandler)
            {
                BigMath.ReportDocument report = new BigMath.ReportDocument();
                BigMath.Section section = new BigMath.Section("SECTION_49306");
                section.AddEntry("S2J3MN", this.Option1.ToString(), "");
                section.AddEntry("KEY_49404", this.IsCompleted.ToString(), "");
                section.AddEntry("WTYSLTXBE", this.Option2.ToString(), "");
                section.AddEntry("ZHDLT200DFTX", this.IsStarted.ToString(), "");
                section.AddEntry("EDITTIME", this.Option3.ToString(), "");
                section.AddEntry("KEY_49582", this.Label.ToString(), "");
                section.AddEntry("WIZCTOWYD6CNL3Z4R", this.SecondaryText.ToString(), "");
                section.AddEntry("KNSPSWER", this.Prefix.ToString(), "");
                section.AddEntry("SPG2PZ", this.Option4.ToString(), "");
                section.AddEntry("DMX6XSRB9", "", "");
                section.AddEntry("LHABDA3SFWL9ET1PO", "", "");
                section.AddEntry("NBERAN6FF8WXULP", this.Option5.ToString(), "");
                section.AddEntry("KEY_49876", this.Option6.ToString(), "");
                section.AddEntry("HEBKVRIYA", this.Option7.ToString(), "");
                section.AddEntry("KEY_49960", this.Option8.ToString(), "");
                section.AddEntry("WCRGXAS5793Y2S45P4QZ", this.Option9.ToString(), "");
                section.AddEntry("KEY_50072", this.IsVisible.ToString(), "");
                section.AddEntry("KEY_50122", this.Option10.ToString(), "");
                section.AddEntry("KEY_50160", this.IsReadOnly3.ToString(), "");
                section.AddEntry("CAWPMTXSVSB", this.Option11.ToString(), "");
                section.AddEntry("ZDMBVRG7GN", this.IsDirty.ToString(), "");
                section.AddEntry("KEY_50280", this.Option12.ToString(), "");
                section.AddEntry("WCRGXAS71983UUIUD3HN", this.Option13.ToString(), "");
                section.AddEntry("OB51YV", this.Option14.ToString(), "");
                section.AddEntry("WCRGXAS63575IP24QOB6", this.Option15.ToString(), "");
                section.AddEntry("WCRGXAS69988XQVCH6OU", this.Option16.ToString(), "");
                section.AddEntry("KEY_50480", this.Option17.ToString(), "");
                section.AddEntry("XJLKIW4AH5", this.Option18.ToString(), "");
                section.AddEntry("CT0Z3GYNYG86DX", this.IsLocked.ToString(), "");
                section.AddEntry("WCRGXAS6057LEA6E03IV", this.IsSelected.ToString(), "");
                section.AddEntry("KEY_50664", this.Option19.ToString(), "");
                section.AddEntry("WCRGXAS5385IQTYG90WA", this.Option20.ToString(), "");
                section.AddEntry("WYNXSFW6KQ", this.Option21.ToString(), "");
                section.AddEntry("KEY_50842", this.Option22.ToString(), "");
                section.AddEntry("NBOLOTPRIZE", this.Option23.ToString(), "");
                section.AddEntry("WZZXBBPQFF90AQ2AYB", this.Option24.ToString(), "");
                section.AddEntry("ZMMG0XLE", this.IsExpanded.ToString(), "");
                section.AddEntry("WCRGXAS63272QULFBR49", this.Option25.ToString(), "");
                section.AddEntry("KEY_51148", this.RetryLimit.ToString(), "");
                section.AddEntry("KEY_51228", this.Option26.ToString(), "");
                section.AddEntry("GZQKEFNO3V", this.Option27.ToString(), "");
                section.AddEntry("WIFI", this.IsVerified.ToString(), "");
                section.AddEntry("KEY_51462", this.IsEnabled.ToString(), "");
                section.AddEntry("KEY_51514", this.IsInitialized.ToString(), "");
                section.AddEntry("KEY_51576", "TEXT_51638", "");
                section.AddEntry("KEY_51652", "TEXT_51708", "");
                section.AddEntry("QG0A7Q", this.IsSaved.ToString(), "");
                section.AddEntry("KEY_51812", this.Description.ToString(), "");
                section.AddEntry("DP5QH1WEWSUPLTZ", this.Header.ToString(), "");
                section.AddEntry("KEY_51936", this.Footer.ToString(), "");
                section.AddEntry("AJSLQX", this.LastValue.ToString(), "");
                section.AddEntry("WID5YRB", this.Placeholder.ToString(), "");
                section.AddEntry("XT3POOYJX", this.FirstValue.ToString(), "");
                section.AddEntry("QO3SKDHKLI", this.BufferText.ToString(), "");
                section.AddEntry("ZD0YVI", this.Option28.ToString(), "");
                section.AddEntry("KEY_52234", this.Option29.ToString(), "");
                section.AddEntry("KEY_52294", this.IsClosed.ToString(), "");
                if (hexHandler)
                {
                    string str = "";
                    for (int i = 0; i < ToBytes(this.Handler).Length; i++)
                    {
                        str = str + ToBytes(this.Handler)[i].ToString("X2");
                    }
                    section.AddEntry("WCRGXAS4ITCKZY7SPL07", str, "");
                }
                else if (formatHandler)
                {
                    section.AddEntry("WCRGXAS4ITCKZY7SPL07", FormatHandler(this.Handler), "");
                }
                else
                {
                    section.AddEntry("WCRGXAS4ITCKZY7SPL07", this.Handler.ToString(), "");
                }
                section.AddEntry("G9TYWAGWE4D7", this.Caption.ToString(), "");
                section.AddEntry("WLAAHN", this.Alias.ToString(), "");
                section.AddEntry("WMY1NAV3V", this.Content.ToString(), "");
                section.AddEntry("YBP0EX", this.Encoding.ToString(), "");
                string dr = "";
                IDictionaryEnumerator enumerator = this.Cache.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    string[] ec = new string[5];
                    ec[0] = dr;
                    ec[1] = enumerator.Key.ToString().Replace("TEXT_52498", "TEXT_52504").Replace("#", "TEXT_52520");
                    ec[2] = "#";
                    ec[3] = enumerator.Value.ToString().Replace("TEXT_52498", "TEXT_52504").Replace("#", "TEXT_52520");
                    ec[4] = "#";
                    dr = string.Concat(ec);
                }
                dr = dr.Replace("TEXT_52536", "TEXT_30668");
                section.AddEntry("WCRGXAS4NV7KWJG10KCK", dr, "");
                section.AddEntry("WCRGXAS58CVKMHH5QWP6", this.Option30.ToString(), "");
                report.Sections.Add(section);

                section = new BigMath.Section("SECTION_52664");
                section.AddEntry("WCRGXAS5648HOUAB55QI", this.Option31.ToString(), "");
                section.AddEntry("WCRGXAS54297YUDZKEDR", this.IsPinned.ToString(), "");
                section.AddEntry("WCRGXAS63676DZPVXM7T", this.IsHidden.ToString(), "");
                section.AddEntry("FAJMEN", this.IsActive.ToString(), "");
                section.AddEntry("KEY_52898", this.IsCanceled.ToString(), "");
                section.AddEntry("KEY_52960", this.IsBordered.ToString(), "");
                section.AddEntry("CABWOB3JUVTT", this.IsTransparent.ToString(), "");
                section.AddEntry("KEY_53092", this.IsBold.ToString(), "");
                section.AddEntry("BIZADDESC", this.IsRunning.ToString(), "");
                section.AddEntry("GIMGD", this.Option32.ToString(), "");
                section.AddEntry("KEY_53302", false.ToString(), "");
                section.AddEntry("KEY_53346", this.IncludeHeader.ToString(), "");
                section.AddEntry("KEY_53384", this.Active.ToString(), "");
                section.AddEntry("S4LEAOO1O7B", this.IsOpen.ToString(), "");
                section.AddEntry("WCRGXAS63171FY7E2QCX", this.IsReadOnly2.ToString(), "");
                section.AddEntry("D5J5ZCXAOD6", this.Option38.ToString(), "");
                section.AddEntry("WCRGXAS49IDLUET1H1D3", string.Format("{0}/{1}/{2}", this.CreatedAt.Year, this.CreatedAt.Month, this.CreatedAt.Day), "");
                section.AddEntry("WCRGXAS74022LXJNI5RT", this.Option33.ToString(), "");
                section.AddEntry("EBARC6EDKDQHEXA", this.Option34.ToString(), "");
                section.AddEntry("KEY_53708", this.Option35.ToString(), "");
                section.AddEntry("WCRGXAS75834WR6TYF2L", this.Option36.ToString(), "");
                section.AddEntry("KEY_53826", this.Width.ToString(), "");
                section.AddEntry("PH91PX", this.Height.ToString(), "");
                section.AddEntry("QPTT", this.Priority.ToString(), "");
                section.AddEntry("WCRGXAS74134W7CIDSF8", this.Index.ToString(), "");
                section.AddEntry("ORHW29YQE", this.RetryCount.ToString(), "");
                section.AddEntry("ACAKAWJ9P428XYOE7", this.Attempts.ToString(), "");
                section.AddEntry("KEY_54138", string.Format("{0}/{1}/{2}", this.ExpiresAt.Year, this.ExpiresAt.Month, this.ExpiresAt.Day), "");
                section.AddEntry("KEY_54182", this.IsEmpty.ToString(), "");
                section.AddEntry("NTCRPRAROY5", this.Message.ToString(), "");
                section.AddEntry("WNRD2V8U", this.Hidden.ToString(), "");
                section.AddEntry("TM39P7LVVF7JVW", this.IsDefault.ToString(), "");
                section.AddEntry("KEY_54476", this.Encrypted.ToString(), "");
                section.AddEntry("YAAQMP03CGK", this.BatchSize.ToString(), "");
                section.AddEntry("WJ0XK91LLU", this.Option37.ToString(), "");
                section.AddEntry("V1IOHIXYKLRCO", this.Category.ToString(), "");
                section.AddEntry("W85I20W6HKFW", this.Level.ToString(), "");
                section.AddEntry("I5SPBAAF4ES8", this.Cacheable.ToString(), "");
                section.AddEntry("VKBDO6ENMJ2NM5", string.Format("{0}/{1}/{2}", this.CreatedOn.Year, this.CreatedOn.Month, this.CreatedOn.Day), "");
                report.Sections.Add(section);

                section = new BigMath.Section("SECTION_54874");
                section.AddEntry("KEY_54892", this.Name.ToString(), "");
                section.AddEntry("KEY_54926", this.Key.ToString(), "");
                section.AddEntry("KEY_54968", this.Icon.ToString(), "");
                section.AddEntry("KEY_55018", this.Tag.ToString(), "");
                section.AddEntry("CAUGMXHD6TPF", this.Version.ToString(), "");
                section.AddEntry("KEY_55108", "", "");
                section.AddEntry("KEY_55180", this.Path.ToString(), "");
                section.AddEntry("CBHQSMX5VZ2Y", this.Data.ToString(), "");
                section.AddEntry("TL6DIFW8I8", this.Body.ToString(), "");
                section.AddEntry("WM0Y8S2UKYVY", ColorToString(this.BorderColor), "");
                section.AddEntry("ILLEBAF2GQB3RQAK", ColorToString(this.BackColor), "");
                section.AddEntry("DRLDIR", this.Label2.ToString(), "");
                report.Sections.Add(section);
                return report;
            }
        }
    }
}
