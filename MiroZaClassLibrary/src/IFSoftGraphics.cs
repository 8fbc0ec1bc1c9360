using System.Drawing;
using System.Drawing.Drawing2D;

namespace MiroZaClassLibrary
{
	/// <summary>
	/// This interface defines common operations for drawing-, tac element- and image objects.
	/// </summary>
    public interface IFSoftGraphics
    {
        void Draw(Graphics g, int mapNr, bool showInfo);
        /// <summary>
        /// Print takes pixel offsets where Draw takes a map number.
        /// </summary>
        void Print(Graphics g, int offsX, int offsY, bool printRufname);
        Image getImage();
        Rectangle getRect();
        void setPoint(Point pt);
        void resize(Point pt, bool startpt);
        string checkShape(Point pt, int mapNr);
        void SelectShape(bool slcd);
        bool ShapeSelected();
        void rotateShape();
        int getMapId();
        void setMapId(int id);
        /// <summary>
        /// The interface fixes no range or uniqueness for order numbers or map ids.
        /// </summary>
        int getOrderNo();
        void setOrderNo(int number);
        Size getOrigSize();
        void setImgSize(float size);
        float getImgSize();
	}  //end IFSoftGraphics

}  //end namespace MiroZaClassLibrary
