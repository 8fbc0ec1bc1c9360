using System;

// IDrawbaleObject needs the newly changed MapNumber for redrawing of the MapImage when changes took place
namespace Welvaza.MiroZa.Interfaces
{
    public interface IDrawableObject
    {
        string Name { get; set; }
        int Index { get; set; }
        bool IsViewObjectOnly { get; }
        /// <summary>
        /// Elements are drawn only on the map whose number matches this value, so changes to it
        /// must trigger a redraw.
        /// </summary>
        int MapNumber { get; set; }
        /// <summary>
        /// The result is an object so that implementers can return any WPF element; the ones shown
        /// return an Image or a Path.
        /// </summary>
        object Shape { get; }
        double Longitude { get; set; }
        double Latitude { get; set; }
    }
}
