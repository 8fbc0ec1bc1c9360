namespace MiroZaClassLibrary
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;
    using System;

    /// <summary>
    /// Klasse, in der globale Eigenschaften von Formen mit Hintergrund zusammengefaßt sind: 
    /// die Farbe, die Trasparenz und ein Füllmuster.
    /// </summary>
    [Serializable]

    [KnownType(typeof(MiroZaRect))]
    [KnownType(typeof(MiroZaCirc))]
    [DataContract]
    public abstract class BackGroundShape 
    {
        //Farbe des Hintergrunds
        [DataMember]
        private System.Drawing.Color backcolor;
        //Füllmuster des Hintergrunds
        [DataMember]
        private HatchStyle style;
        //Transparenz
        [DataMember]
        private int transparency;
        //Ob ein Füllmuster angewendet werden soll
        [DataMember]
        private bool usestyle;

        /// <summary>
        /// Die zu verwendende Farbe bei der Füllung des Hintergrunds
        /// </summary>
        [System.ComponentModel.Category("Hintergrund")]
        [System.ComponentModel.Description("Fuellfarbe")]
        [DataMember]
        public System.Drawing.Color Farbe
        {
            get
            {
                return this.backcolor;
            }

            set
            {
                this.backcolor = value;
            }
        }

        /// <summary>
        /// Das zu verwendendes HatchMuster.
        /// </summary>
        [System.ComponentModel.Category("Hintergrund")]
        [System.ComponentModel.Description("Fuellmuster")]
        [DataMember]
        public HatchStyle Fuellmuster
        {
            get
            {
                return this.style;
            }

            set
            {
                this.style = value;
            }
        }

        /// <summary>
        /// Wenn true, wird die gesetztes Füslmuster angewendet.
        /// </summary>
        [System.ComponentModel.Category("Hintergrund")]
        [System.ComponentModel.Description("Fuellmuster anwenden")]
        [DataMember]
        public bool Muster
        {
            get
            {
                return this.usestyle;
            }

            set
            {
                this.usestyle = value;
            }
        }

        /// <summary>
        /// Farbdeckung des Hintergrunds, in Prozent angegeben. 0 heißt voll transparent, 100 voll deckend.
        /// </summary>
        [System.ComponentModel.Category("Hintergrund")]
        [System.ComponentModel.Description("Transparenz")]
        [DataMember]
        public int Farbdeckung
        {
            get
            {
                return this.transparency;
            }

            set
            {
                // Coverage is held in 0..100: 150 is stored as 100 and -5 as 0. FillBrush relies
                // on this to keep the alpha within the 0..255 range that Color.FromArgb accepts.
                if (value > 100)
                {
                    this.transparency = 100;
                }
                else
                {
                    if (value < 0)
                    {
                        this.transparency = 0;
                    }
                    else
                    {
                        this.transparency = value;
                    }
                }
             }
        }

        /// <summary>
        /// Methode, um die zu verwendende FillBrush zu erzeugen.
        /// </summary>
        /// <returns>FillBrush</returns>
        public Brush FillBrush()
        {
             // The coverage percentage becomes the alpha value, truncated. For example, 50 % gives
             // 50 * 2.55 = 127.49, so alpha is 127. A coverage of 0 gives a fully transparent
             // fill.
             Color newColor = System.Drawing.Color.FromArgb((int)(transparency * 2.55), this.backcolor);
            // With a pattern, only the hatch lines use the fill colour and the gaps are
            // transparent, so whatever lies underneath shows through. Without a pattern the whole
            // area is filled.
            if (usestyle == true)
            {
                return (new HatchBrush(style, newColor, System.Drawing.Color.Transparent));
            }
            else
            {
                return (new SolidBrush(newColor));
            }
        }
    }
}
