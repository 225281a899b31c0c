/*
 * Runs a stored-procedure search for the search_text query value and lists each matching page with
 * a short plain-text summary. GetSearchResults returns rows of PageId, Title and SectionContent.
 * Page_Load folds rows for the same page into one table row whose Text joins their contents, then
 * binds that table to rptResults. GetPageSummaryText turns such HTML text into a summary of at
 * most 200 characters, plus "..." when it was cut.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using RalvoLio.Data;
using RalvoLio.Helpers;

namespace RalvoLio
{
    public partial class SearchResults : System.Web.UI.Page
    {
        #region Page Events

        protected void Page_Load(object sender, EventArgs e)
        {
            string lookupText = string.Empty;

            //
            // Get the search text that was entered
            if (!string.IsNullOrEmpty(Request.QueryString["search_text"]))
            {
                lookupText = Request.QueryString["search_text"];
            }

            //
            // Search and load
            if (!string.IsNullOrEmpty(lookupText))
            {
                //
                // Search
                IDataReader reader = SPs.GetSearchResults(lookupText).GetReader();

                //
                // Create a table to hold the data
                DataTable resultsTable = new DataTable();
                // A row is merged only with the row added just before it, so a page's sections are
                // joined only when the reader returns them next to each other. For example,
                // (5,"A"),(5,"B"),(8,"C") gives page 5 "A B" and page 8 "C", whereas
                // (5,"A"),(8,"C"),(5,"B") lists page 5 twice. Title comes from a page's first row.
                resultsTable.Columns.Add(new DataColumn("Id", typeof(int)));
                resultsTable.Columns.Add(new DataColumn("Title", typeof(string)));
                resultsTable.Columns.Add(new DataColumn("Text", typeof(string)));

                //
                // Loop through the rows of the reader and add them to the data table
                while (reader.Read())
                {
                    //
                    // If the row hasn't been added to the data table
                    if (resultsTable.Rows.Count == 0 || !resultsTable.Rows[resultsTable.Rows.Count - 1]["Id"].Equals(reader["PageId"]))
                    {
                        //
                        // Add the row
                        DataRow resultRow = resultsTable.NewRow();
                        resultRow["Id"] = reader["PageId"];
                        resultRow["Title"] = reader["Title"];
                        resultRow["Text"] = reader["SectionContent"];
                        resultsTable.Rows.Add(resultRow);
                    }
                    else
                    {
                        //
                        // Add the text to the last row
                        resultsTable.Rows[resultsTable.Rows.Count - 1]["Text"] = resultsTable.Rows[resultsTable.Rows.Count - 1]["Text"].ToString() + " " + reader["SectionContent"].ToString();
                    }
                }
                reader.Close();

                //
                // Set up the page
                ltrSearchText.Text = HttpUtility.HtmlEncode(lookupText);

                // An empty search text and a search with no rows both end with pnlNoResults shown
                // in place of the results.
                if (resultsTable.Rows.Count > 0)
                {
                    //
                    // Bind the repeater
                    rptResults.DataSource = resultsTable;
                    rptResults.DataBind();
                }
                else
                {
                    //
                    // Show no results message
                    pnlResults.Visible = false;
                    pnlNoResults.Visible = true;
                }
            }
            else
            {
                //
                // Show no results message
                pnlResults.Visible = false;
                pnlNoResults.Visible = true;    
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Cuts the text to 500 characters, strips tags, cuts it to 200, and after any cut trims
        /// back to the last space and adds "...". For example, 1,000 characters of HTML give 500,
        /// perhaps 430 once tags go, then 200, then the text up to the last space with "..." added.
        /// 150 characters with no tags come back unchanged.
        /// </summary>
        public string GetPageSummaryText(object completeText)
        {
            string returnText = string.Empty;
            bool hellipEnabled = false;

            if ((completeText.ToString().Length) > 500)
            {
                returnText = completeText.ToString().Substring(0, 500);
                hellipEnabled = true;
            }
            else
            {
                returnText = completeText.ToString();
            }

            // Removes opening tags, and through (>|$) also a tag left open at the very end by the
            // 500-character cut. The next pattern removes closing tags and <br>.
            returnText = Regex.Replace(returnText, @"<\s*\w.*?(>|$)", "");
            returnText = Regex.Replace(returnText, @"<\s*\/\s*\w\s*.*?(>|$)|<\s*br\s*>", "");

            if ((returnText.Length) > 200)
            {
                returnText = returnText.Substring(0, 200);
                hellipEnabled = true;
            }

            if (hellipEnabled)
            {
                int lastSpaceIndex = returnText.LastIndexOf(" ");

                // With a space only at index 0, or no space at all, the text is kept whole before
                // "..." is added.
                if (lastSpaceIndex > 0)
                {
                    returnText = returnText.Substring(0, lastSpaceIndex);
                }

                returnText += "...";
            }

            return returnText;
        }

        public string GetWebRoot()
        {
            return UrlHelpers.GetWebRoot(Request);
        }

        #endregion
    }
}
