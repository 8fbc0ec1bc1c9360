/*
 * Supplies the display icon for placeholder entries in the database view by overriding the
 * inherited Image property. The getter resolves an image on first read and stores it in the
 * inherited image field. Because of that cache, the first successful read decides the icon for all
 * later reads.
 */
namespace Welvaza.MiroZa.Database
{
  using System;
  using System.Windows.Media.Imaging;
  using System.Windows.Media;
  using System.Runtime.Serialization;

  /// <summary>
  /// Pseudo object for database display
  /// </summary>
  [Serializable()]
  [DataContract]
  public class StructureObject : FsBaseObject
  {
    public override BitmapSource Image
    {
      get
      {
        // A stored image wins over everything else, so changing Name after the first read does not
        // change the icon.
        if (image != null)
        {
          return image;
        }
        else if (bitmap != null)
        {
          // The bitmap is converted only once, because the result is stored and later reads take
          // the first branch.
          image = Welvaza.Base.Helpers.ImageTools.BitmapSourceFromBitmap(bitmap);
          return image;
        }
        ImageSourceConverter convert = new ImageSourceConverter();
        // Names are matched exactly and case-sensitively. Any other name, including null, falls
        // through to the missing-icon resource, so the getter still yields an image.
        if (Name == "Personal")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/personal.png");
        else if (Name == "Unzugeordnet")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/unzugeord.png");
        else if (Name == "Lagekarte")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/map.png");
        else if (Name == "Vorlage")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/vorlage.png");
        else if (Name == "Logbuch")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/logbuch.png");
        else if (Name == "Techn. Betriebsbuch")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/tbb.png");
        else if (Name == "Einsatztagebuch")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/etb.png");
        else if (Name == "Auftraege")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/auftrag.png");
        else if (Name == "Meldungen")
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/meldungen.png");
        else
          image = (BitmapSource)convert.ConvertFromString("pack://Application:,,,/Welvaza.MiroZa;component/Resources/missing.png");
        return image;
      }
      set
      {
        // Assignment is handed to the base implementation, while the getter above reads the image
        // field directly.
        base.Image = value;
      }
    }

  }
}
