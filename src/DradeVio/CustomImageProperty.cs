/*
 * Holds a serializable image size and offset, 50 by 50 at 2, 2 by default, with the offset
 * measured from the form's top-left corner.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace PrineLin.DradeVio
{
    [Serializable]
    public class CustomImageProperty
    {
        
        /// <summary>
        /// Returns a fixed label, so a property grid shows this text rather than the size and
        /// offset values.
        /// </summary>
        public override string ToString()
        {
            return "CustomImage Property";
        }
        /// <summary>
        /// 获取或设置此图片的标志尺寸
        /// </summary>
        [Category("图片属性设置")]
        [Description("图片尺寸")] 
        public Size Size { get; set; } = new Size(50,50);

        /// <summary>
        /// 获取或设置此图片的偏移量
        /// </summary>
        [Description("图片偏移量，以窗体左上角为基准")]
        [Category("图片属性设置")]
        public Point Offset { get; set; } = new Point(2, 2);
    }
}
