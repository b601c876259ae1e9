/*
 * Draws one line of watermark text over an element as an adorner, centred vertically and placed
 * horizontally by alignment and indent. The constructor sets the styling, and write-only setters
 * can change it; each setter stores the value and asks the adorner layer to update the element so
 * the text is redrawn. Hit testing is turned off, so the adorner does not take mouse input.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using JetBrains.Annotations;

namespace Common.Helpers.Behavior {
    internal class WaterMarkAdorner : Adorner {
        /// <summary>
        /// The adorned element, whose RenderSize is read on each render to place the text.
        /// </summary>
        readonly UIElement _element;
        string _text;
        double _fontSize;
        string _fontFamily;
        Brush _foreground;
        HorizontalAlignment _alignment;
        int _indent;

        [UsedImplicitly]public string Text {
            set {
                _text=value;
                Update();
            }
        }

        [UsedImplicitly]public double FontSize {
            set {
                _fontSize=value;
                Update();
            }
        }

        [UsedImplicitly]public string FontFamily {
            set {
                _fontFamily=value;
                Update();
            }
        }

        [UsedImplicitly]public Brush Foreground {
            set {
                _foreground=value;
                Update();
            }
        }

        /// <summary>
        /// Hides Adorner.Opacity with a setter that also calls Update, and the constructor's
        /// Opacity assignment goes through this setter too.
        /// </summary>
        [UsedImplicitly]public new double Opacity {
            set {
                base.Opacity=value;
                Update();
            }
        }

        [UsedImplicitly]public HorizontalAlignment Alignment {
            set {
                _alignment=value;
                Update();
            }
        }

        [UsedImplicitly]public int Indent {
            set {
                _indent=value;
                Update();
            }
        }

        /// <summary>
        /// Finds the adorner layer above this adorner and asks it to update the adorned element. If
        /// no layer is found, nothing happens.
        /// </summary>
        void Update() {
            var layer=AdornerLayer.GetAdornerLayer(this);
            if(layer!=null) {
                layer.Update(_element);
            }
        }

        public WaterMarkAdorner(UIElement element,string text,double fontsize,
                                  string font,Brush foreground,
                                  double opacity,HorizontalAlignment alignment,int indent): base(element) {
            _element=element;
            IsHitTestVisible=false;
            Opacity=opacity;
            _text=text;
            _fontSize=fontsize;
            _fontFamily=font;
            _foreground=foreground;
            _alignment=alignment;
            _indent=indent;
        }

        protected override void OnRender(DrawingContext drawingContext) {
            base.OnRender(drawingContext);
            var ft=new FormattedText(_text,CultureInfo.CurrentCulture,
                                     FlowDirection.LeftToRight,new Typeface(_fontFamily),_fontSize,_foreground);

            double xpos;
            // Centres the text vertically: an element 30 high and text 16 high give y = 7.
            var ypos=(_element.RenderSize.Height/2.0)-(ft.Height/2.0);
            // Stretch is drawn like Center. Left offsets by the indent from the left edge and
            // Right by the indent from the right edge: width 200, text width 60 and indent 4 give
            // x = 136.
            switch(_alignment) {
                case HorizontalAlignment.Center:
                case HorizontalAlignment.Stretch:
                    xpos=_element.RenderSize.Width/2.0-ft.Width/2.0;
                    break;
                case HorizontalAlignment.Left:
                    xpos=_indent;
                    break;
                case HorizontalAlignment.Right:
                    xpos=_element.RenderSize.Width-ft.Width-_indent;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            drawingContext.DrawText(ft,new Point(xpos,ypos));
        }
    }
}
