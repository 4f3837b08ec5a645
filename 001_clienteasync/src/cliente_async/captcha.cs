/*
 * Renders a random six-character code as an image on the login form's picture box and returns the
 * code so the caller can compare it with user input; the text and three random lines are drawn in
 * white on a transparent 151x29 bitmap.
 */
using System;
using System.Security.Cryptography;
using btnConnection;

namespace cliente_async
{
    public class captcha
    {
        

        /// <summary>
        /// Any exception is caught and a fixed literal is returned instead, so callers always
        /// receive a string.
        /// </summary>
        public String crearCaptcha(login form)
        {
            try
            {
                String codigo = RandomPassword.Generate(6);

                System.Drawing.Bitmap imgCaptcha = new System.Drawing.Bitmap(151, 29);
                System.Drawing.SolidBrush sbBackground = new System.Drawing.SolidBrush(System.Drawing.Color.Transparent);
                System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(imgCaptcha);

                g.FillRectangle(sbBackground, 0, 0, imgCaptcha.Width, imgCaptcha.Height);

                System.Drawing.Font objFont = new System.Drawing.Font("Arial", 20);
                System.Drawing.Brush objBrush = System.Drawing.Brushes.White;

                g.DrawString(codigo, objFont, objBrush, 0, 0);

                System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.White, 1);
                System.Random rnd1 = new System.Random();
                // Random.Next excludes its upper bound, so line endpoints stay within 0-149 and
                // 0-28, inside the bitmap.
                for (int i = 1; i <= 3; i++)
                {
                    int x1 = rnd1.Next(0, 150);
                    int x2 = rnd1.Next(0, 150);
                    int y1 = rnd1.Next(0, 29);
                    int y2 = rnd1.Next(0, 29);
                    g.DrawLine(p, x1, y1, x2, y2);
                }
                // A copy is assigned because imgCaptcha is disposed below, so the control keeps
                // its own bitmap.
                form.pictureBox3.BackgroundImage = new System.Drawing.Bitmap(imgCaptcha);
                g.Dispose();
                objFont.Dispose();
                p.Dispose();
                sbBackground.Dispose();
                imgCaptcha.Dispose();

                return codigo;
            }
            catch
            {
                return "beatthenews";
            }
        }
    }
}
