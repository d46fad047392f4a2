using System.Collections.Generic;
using System.IO;
using System.Text;
using F = xFrippery;
using X = xFripperyXNA;

namespace xFrippery.Tests
{
    /// <summary>
    /// The layout every test loads: a window at (100, 50) holding "Ok" (anchored right and
    /// bottom) and "panel" (stretching both ways) with "deep" inside, then an unnamed strip at
    /// the top-left that covers part of "bar".
    /// </summary>
    internal static class Layout
    {
        public const string Xml = @"<XFrippery>
  <control name='win'>
    <bounds left='100' top='50' width='200' height='100' />
    <control name='Ok'>
      <left>150</left><top>60</top><width>40</width><height>20</height>
      <anchor top='false' left='false' right='TRUE' bottom='true' />
      <data><caption>OK</caption></data>
    </control>
    <control name='panel'>
      <bounds left='10' top='10' width='100' height='50' />
      <anchor right='true' bottom='true' />
      <control name='deep'><bounds left='5' top='5' width='20' height='20' /><anchor top='no' bottom='true' /></control>
    </control>
  </control>
  <other name='skipped' />
  <control><bounds width='50' height='20' /></control>
  <control name='bar'><bounds width='300' height='20' /><anchor /></control>
</XFrippery>";

        public static MemoryStream Stream(string xml)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(xml));
        }

        public static List<F.Control> LoadF(string xml = Xml)
        {
            return F.GUIReader.Load<F.Control>(Stream(xml));
        }

        public static List<X.Control> LoadX(string xml = Xml)
        {
            return X.GUIReader.Load<X.Control>(Stream(xml));
        }
    }
}
