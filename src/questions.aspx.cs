/*
 * Shows a logged-in owner the questions asked of them and takes their replies. Page_Load redirects
 * visitors without the session flag. It then reads each question id owned by the session user, and
 * for each one whose reply button and text area are both in the posted form, it marks the question
 * replied and inserts the answer. getQuestions renders unanswered questions as one form whose
 * control names carry the question id, which Page_Load matches on the next post.
 * getAnsweredQuestions lists question and answer pairs from Questions and Answers.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace MaskAsk
{
    public partial class questions : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if(Session["loged"]==null)
            {
                // Redirect with one argument ends the response, so the session reads below never
                // run for logged-out visitors.
                Response.Redirect("login.aspx");}    
            

            SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            myConnection2.Open();

            // The login handler stores userId as an int, so this cast holds whenever the session
            // flag is set.
            int userId = (int)Session["userId"];
            
            string mystg2 = "select id from Questions where userId="+userId;

           
            SqlCommand my_comm = new SqlCommand(mystg2, myConnection2);

            
            SqlDataReader my_reader = my_comm.ExecuteReader();

            //for each row if button exist do the reply (buttons were created dynamicly)
           
            if (my_reader.HasRows)
            {
                // All text areas are posted, but only the clicked submit button sends its name;
                // for example, clicking the button for question 7 posts btn_reply_7, so only
                // question 7 is updated.
                while (my_reader.Read())
                {
                    int id = my_reader.GetInt32(0);

                    if (Request.Form["btn_reply_" + id ] !=null && Request.Form["reply_" + id ] != null)
                    {
                        // A second connection is needed because the first one is still occupied by
                        // the open reader.
                        SqlConnection myConnection3 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
                        myConnection3.Open();

                        //update question reply status
                        String stg = "update Questions set reply=1 where id="+ id;

                        // Setting reply to 1 removes the question from getQuestions, which lists
                        // only reply=0.
                        SqlCommand myCommand = new SqlCommand(stg, myConnection3);
                        myCommand.ExecuteNonQuery();
                        myConnection3.Close();
                         //insert the anwsers to the question
                        myConnection3.Open();
                        string answer = Request.Form["reply_" + id ];
                        stg = "insert into Answers(answer,questionId) values(@answer,"+ id +")";
                        SqlCommand myCommand2 = new SqlCommand(stg, myConnection3);
                        myCommand2.Parameters.AddWithValue("@answer", answer);
                        myCommand2.ExecuteNonQuery();
                        myConnection3.Close();

                    }                
                      
                }


            }
            else
            {
                // Shown only when the user owns no questions at all, whether answered or not.
                label_no_questions.Visible = true;

            }
            my_reader.Close();
            myConnection2.Close();
           
        }

        public string getQuestions()
        {
           
            SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            myConnection2.Open();

            int userId = (int)Session["userId"];
            
            // Columns are read by position, with 1 as the question text and 3 as its date, so this
            // depends on the table's column order.
            string mystg2 = "select * from Questions where userId=" +userId+" and reply=0";

           
            SqlCommand my_comm = new SqlCommand(mystg2, myConnection2);

            SqlDataReader my_reader = my_comm.ExecuteReader();

            string q = "";


            if (my_reader.HasRows)
            {
                int counter =0;
                q += "<form action=questions.aspx method=post >";
                while (my_reader.Read())
                {
                    
                    string css ="";
                    // Row styles alternate: counter 0 (the first row) gets comment_odd and counter
                    // 1 gets comment_even.
                    if (counter % 2 == 0)
                    {
                        css = "comment_odd";

                    }
                    else
                    {
                        css = "comment_even";
                    }



                    q +="<li class=" +css +" ><div class=author >"; 

                    q +="<span class=name>Question "+ (counter+1) +"</a></span>"; 

                    q += "<div class=submitdate ><a href=# >" + my_reader.GetDateTime(3) +"</a></div>";


                    q +="<p>"+HttpUtility.HtmlEncode(my_reader.GetString(1))+"</p>"; 
                    
                    
                    //reply textbox & button dynamicly
                    q += "<textarea name=reply_" + my_reader.GetInt32(0) +" cols=50 rows=2 ></textarea>";

                    // The button name carries the question id, which lets Page_Load tell which
                    // reply was sent.
                    q += "<div class=author ><input type=submit name=btn_reply_"+ my_reader.GetInt32(0) +" value='>>reply' ></div></li>";
                
                    counter ++;
                }
                q += "</form>";



            }
            my_reader.Close();
            myConnection2.Close();

            return q;
        }

        //bottom footer

        public string getBottom()
        {

            return "<div class=wrapper><div id=copyright><p class=fl_left>Copyright &copy; 2018 - All Rights Reserved - qa-site.example</p></div></div>";
        }

        //question answered

        public string getAnsweredQuestions()
        {
             string x ="";

             SqlConnection myConnection2 = new System.Data.SqlClient.SqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString);
            myConnection2.Open();

            int userId = (int)Session["userId"];
            
            // The join yields one row per answer, so a question with two answers appears twice.
            string mystg2 = "select question,answer from Questions,Answers where userId="+userId+" and Questions.id=Answers.questionId" ;

           
            SqlCommand my_comm = new SqlCommand(mystg2, myConnection2);

            SqlDataReader my_reader = my_comm.ExecuteReader();

            if (my_reader.HasRows)
            {
                // Numbering starts at 1 here, unlike the zero-based counter in getQuestions.
                int counter = 1;
                
                while (my_reader.Read())
                {

                    x+= "<font color=#FFD700 size=3 >Question " +counter +":</font><br/>";
                    x +="<li>question: " +HttpUtility.HtmlEncode(my_reader.GetString(0)) +"</li>";
                    x +="<li>answer: " +HttpUtility.HtmlEncode(my_reader.GetString(1)) +"</li><br/><hr/>";
                    counter++;
                }
   


            }
            my_reader.Close();
            myConnection2.Close();

            return x;

        }
      
    }
}
