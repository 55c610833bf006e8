/*
 * Lets a visitor ask questions of the user whose id is in the query string, and see replies to
 * their own questions. Page_Load sends requests without an id, and owners viewing their own page,
 * to login.aspx. Otherwise it stores the id in session and gives the visitor a year-long random
 * anon_user cookie. link_send_ques_Click saves a question tagged with that cookie and the target
 * id, and getAnswers lists replied questions that match both.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace MaskAsk
{
    public partial class writeQuestion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if(Request.Cookies["registered"] != null)
            {
                // For a numeric id, HTML-encoding leaves the value unchanged, so a visitor whose
                // registered cookie equals the requested id is redirected.
                string registeredId = Server.HtmlEncode(Request.Cookies["registered"].Value);


                if(registeredId==Request.QueryString["id"])
                    Response.Redirect("login.aspx");
            }
           

                if (Request.QueryString["id"] != null)
                {
                //pass id through global session
                Session["userId_from_url"]=Request.QueryString["id"];
                }
            else
            {
                Response.Redirect("login.aspx", true);
            }

            load_cookie();


            
        }
        
        //add question
        protected void link_send_ques_Click(object sender, EventArgs e)
        {
            string q = text_question.Text.Trim();
            text_question.Text = "";
            SqlConnection cn = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            cn.Open();
            // Convert.ToInt32 turns a null session value into 0 and throws on non-numeric text.
            int user_id = System.Convert.ToInt32(Session["userId_from_url"]);
            // The cookie value is stored HTML-encoded, and getAnswers encodes it the same way so
            // the two match.
            string cook = Server.HtmlEncode(Request.Cookies["anon_user"].Value);
            string st = "insert into Questions(question,userId,questionDate,reply,anon_user) values(@question," + user_id + ",@questionDate,0,@anon_user)";
            SqlCommand cm = new SqlCommand(st, cn);
            cm.Parameters.AddWithValue("@question", q);
            cm.Parameters.AddWithValue("@questionDate", DateTime.Now);
            cm.Parameters.AddWithValue("@anon_user", cook);
            cm.ExecuteNonQuery();
            cn.Close();
        }    

        //load cookie
        public void load_cookie()
        {
            if (Request.Cookies["anon_user"] == null)
            {
                Response.Cookies["anon_user"].Value = Guid.NewGuid().ToString();
                Response.Cookies["anon_user"].Expires = DateTime.Now.AddDays(365);
                // Copying the new cookie into the request collection lets later reads of anon_user
                // in this same request find it before the browser sends it back.
                Request.Cookies.Set(Response.Cookies["anon_user"]);
            }
        }


        //get answers
        public string getAnswers()
        {
             SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            myConnection2.Open();

          
            
            //cookie
            string cook = Server.HtmlEncode(Request.Cookies["anon_user"].Value);

            //userId
             int user_id = System.Convert.ToInt32(Session["userId_from_url"]);
            
            
            // Shows only replied questions that this anonymous visitor asked of this particular
            // user.
            string mystg2 = "select question,answer from Questions,Answers where anon_user=@anon_user and reply=1 and Questions.Id=Answers.questionId and Questions.userId="+user_id;

           
            SqlCommand my_comm = new SqlCommand(mystg2, myConnection2);
            my_comm.Parameters.AddWithValue("@anon_user", cook);

            SqlDataReader my_reader = my_comm.ExecuteReader();


            string q = "";


            if (my_reader.HasRows)
            {
                int counter = 0;
                while (my_reader.Read())
                {
                    string css ="";
                    // The first row (counter 0) gets comment_odd, and the style then alternates.
                    if (counter % 2 == 0)
                    {
                        css = "comment_odd";
                    }
                    else
                    {
                        css = "comment_even";
                    }


                    q +="<li class=" +css +" ><div class=author >"; 
                    q += "<div class=author><a href=#>Question "+ (counter+1) +"</a></div>"; 

                    q +="<p>"+HttpUtility.HtmlEncode(my_reader.GetString(0))+"</p><hr/>"; 

                    q += "<p>reply >> :"+HttpUtility.HtmlEncode(my_reader.GetString(1))+"</p>"; 

                    
                   
                    counter ++;
                   
                }
                q += "</form>";

            }
            else
            {
                q += "<font color=#FFD700 size=3> No Answers yet </font>";
            }
            my_reader.Close();
            myConnection2.Close();

            return q;
        }


    
    }
}
