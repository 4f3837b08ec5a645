using System;
using System.Windows.Forms;

namespace cliente_async
{
    /// <summary>
    /// The first window: the captcha code must be typed back before the calendar opens.
    /// </summary>
    public partial class login : Form
    {
        private captcha generador;
        private string codigo;

        public login()
        {
            this.InitializeComponent();
            this.generador = new captcha();
            this.codigo = this.generador.crearCaptcha(this);
        }

        /// <summary>
        /// The same text closes the window with OK; an empty or wrong one says so and draws a new code.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.textBox1.Text == this.codigo)
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            if (this.textBox1.Text.Length == 0)
                this.labelEstado.Text = "Please type the code shown above";
            else
                this.labelEstado.Text = "Wrong code, please try again";
            this.textBox1.Text = "";
            this.codigo = this.generador.crearCaptcha(this);
        }
    }
}
