/*
 * Handles both account registration and sign-in against the acount table. Button1_Click requires
 * all five registration fields and matching passwords, stores the user with a fresh random salt
 * run through hash_password, and redirects to login.aspx. Button2_Click checks the typed password
 * against each stored row for the user name. On a match it puts the id in session and in a cookie,
 * issues a forms-auth cookie and redirects to questions.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Security.Cryptography;


namespace MaskAsk
{
    public partial class register : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        public void load_password_ui()
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            myConnection2.Open();

            // Any empty field stops registration with a message, and the connection opened above
            // is closed on this path too.
            if(register_fname.Text.Equals("") ||  register_lname.Text.Equals("") || register_username.Text.Equals("") || register_password.Text.Equals("") || register_confirm.Text.Equals(""))
            {
                label_valid.Text = "All fields are reqiured";
                myConnection2.Close();
                return;


            }

            if(register_password.Text == register_confirm.Text)
            {
                string mystg2="insert into acount (username,password,fname,lname) values(@username,@password,@fname,@lname)";
                SqlCommand myCommand = new SqlCommand(mystg2, myConnection2);
                myCommand.Parameters.AddWithValue("@username", register_username.Text);
                // A new salt per account makes equal passwords produce different stored strings.
                byte[] salt = new byte[16];
                RandomNumberGenerator.Create().GetBytes(salt);
                myCommand.Parameters.AddWithValue("@password", hash_password(register_password.Text, salt));
                myCommand.Parameters.AddWithValue("@fname", register_fname.Text);
                myCommand.Parameters.AddWithValue("@lname", register_lname.Text);
                myCommand.ExecuteNonQuery();
                myConnection2.Close();
                // Passing true ends the response, so no later page code runs.
                Response.Redirect("login.aspx",true);


            }
            else
            {
                label_valid.Text = "Passwords don't match !";
                myConnection2.Close();

            }


        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            myConnection2.Open();

            SqlCommand myCommand = new SqlCommand("select id,password from acount where username=@username", myConnection2);
            myCommand.Parameters.AddWithValue("@username", login_username.Text);
            SqlDataReader my_reader = myCommand.ExecuteReader();

            int userId = 0;
            // Several rows may share a user name, and the loop stops at the first row whose hash
            // matches; 0 means not found, so a stored id of 0 reads as failure.
            while (userId == 0 && my_reader.Read())
            {
                string password = my_reader.GetString(1);
                // The text before the colon is the base64 salt, and hashing the typed password
                // with it reproduces the whole stored "salt:hash" string only when the password
                // matches.
                if (hash_password(login_password.Text, Convert.FromBase64String(password.Split(':')[0])) == password)
                    userId = my_reader.GetInt32(0);
            }
            my_reader.Close();
            myConnection2.Close();

            if (userId == 0)
            {
                label_valid.Text = "Wrong username or password";
                return;
            }

            Session["loged"] = true;
            Session["userId"] = userId;
            Response.Cookies["registered"].Value = userId.ToString();
            FormsAuthentication.SetAuthCookie(login_username.Text, false);
            Response.Redirect("questions.aspx", true);
        }

        //salted PBKDF2 of a password, kept in acount.password as "salt:hash" (base64)
        static string hash_password(string password, byte[] salt)
        {
            // 10000 SHA-256 iterations yielding 32 bytes; a 16-byte salt encodes to 24 base64
            // characters and 32 bytes to 44, so the stored value is 69 characters.
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000, HashAlgorithmName.SHA256);
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
        }

        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {

        }
    }
}
