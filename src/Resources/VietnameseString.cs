/*
 * Strips Vietnamese diacritics by replacing each character of rows 1–7 with the base letter at the
 * same position in row 0, so row 6 maps to 'd'. Uppercase accented letters become lowercase while
 * plain ones keep their case: "Đà Nẵng" gives "da Nang".
 */
using System;

namespace XMLBHYT.Resources
{
    public static class VietnameseString
    {
        static string[] VietnameseSigns = new string[]
        {
            "aeouidy",
            "áàạảãâấầậẩẫăắằặẳẵÁÀẠẢÃÂẤẦẬẨẪĂẮẰẶẲẴ",
            "éèẹẻẽêếềệểễÉÈẸẺẼÊẾỀỆỂỄ",
            "óòọỏõôốồộổỗơớờợởỡÓÒỌỎÕÔỐỒỘỔỖƠỚỜỢỞỠ",
            "úùụủũưứừựửữÚÙỤỦŨƯỨỪỰỬỮ",
            "íìịỉĩÍÌỊỈĨ",
            "đĐ",
            "ýỳỵỷỹÝỲỴỶỸ"
        };
        public static string ConvertToVietnameseString(this string str)
        {
            for (int i = 1; i < VietnameseSigns.Length; i++)
            {
                for (int j = 0; j < VietnameseSigns[i].Length; j++)
                    str = str.Replace(VietnameseSigns[i][j], VietnameseSigns[0][i - 1]);
            }
            return str;
        }
    }
}
