using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ZalsaVel.Controls
{
    /// <summary>
    /// Represents a method that will format the text in the textbox based on business rules and formats
    /// </summary>
    /// <param name="inputString"></param>
    /// <returns></returns>
    public delegate string ListTextBoxFormatterDelegate(string inputString);

    public delegate void PrepareInputDelegate();
    public delegate void ParseOutputDelegate();

    /// <summary>
    /// Text holds a bracketed, comma-separated list such as "[A], [B]", or "[All]" when no entry
    /// applies. Reformatting runs on Enter and on leaving the control, and only when
    /// ListTextBoxFormatter is set.
    /// </summary>
    public class ListTextBox : TextBox
    {
        public event PrepareInputDelegate PrepareInput;
        public event ParseOutputDelegate ParseOutput;

        /// <summary>
        /// Formats each entry of the text during validation
        /// </summary>
        public ListTextBoxFormatterDelegate ListTextBoxFormatter;

        /// <summary>
        /// Indicates if the text in the textbox represents a that the [All] option
        /// should be used.  This property is set when the control is initialized and when validation takes place
        /// </summary>
        public Boolean AllEnabled { get; set; }

        /// <summary>
        /// Acts a flag to indicate if duplicate values are allowed in the control's text
        /// </summary>
        public Boolean AllowDuplicates { get; set; }

        /// <summary>
        /// Counts the number of parsed items that are in the input string to clarify what
        /// should be in the final output string set from validation
        /// </summary>
        private int parsedItemCount = 0;

        /// <summary>
        /// Initializes a new instance of the ListTextBox class
        /// </summary>
        public ListTextBox()
        {
            // The control starts as [All] with AllEnabled set, so SetText ignores its list until
            // validation or the caller clears the flag.
            InitializeComponent();
        }

        /// <summary>
        /// Formats the input string to present it in the proper format so that 
        /// it will display properly in the control
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        private string FormatInput(string inputString, ListTextBoxFormatterDelegate customFormat)
        {
            string value = "";

            // parsedItemCount is -1 when the result is [All] and 0 when the formatter accepted
            // nothing. Otherwise it is the number of accepted entries, counted before duplicates
            // are removed. DoValidation reads it after this call.
            parsedItemCount = 0;

            //strip off leading/trailing whitespace
            inputString = inputString.Trim();
            if (inputString.Length > 0)
            {
                // "all" in any case, with any brackets around it, such as "ALL" or "[all",
                // collapses to the single [All] entry.
                if (inputString.Trim(new char[] { '[', ']'} ).Equals("all", StringComparison.CurrentCultureIgnoreCase))
                {
                    value = "[All]";
                    this.parsedItemCount = -1;
                }
                else
                {
                    //break up the input string into it's component pieces by looking for
                    //both , and ; for delimiters
                    string[] items = inputString.Split(new char[] { ',', ';' });

                    //remove empty items
                    List<string> nonEmptyItems = (from s in items
                                               where s.Trim().Length > 0
                                               select s).ToList();

                    //format the input strings
                    List<string> sets = new List<string>();
                    // Entries for which the formatter returns an empty string are kept in the
                    // output without brackets and are not counted.
                    foreach (string s in nonEmptyItems)
                    {
                        string item = s.Trim(new char[] { ' ' });
                        string formattedString = "";
                        if (item.Length > 0)
                        {
                            //format the item using the supplied delegate
                            formattedString = customFormat(item.Trim(new char[] { '[', ']' }));
                        }
                        //for all validation processing, wrap string in [] to delimit the entry               
                        //if there is a user format string, enclose it in []
                        if (formattedString.Length > 0)
                        {
                            sets.Add("[" + formattedString.Trim(new char[] { '[', ']' }) + "]");
                            this.parsedItemCount++;
                        }
                        else
                        {
                            sets.Add(item.Trim(new char[] { '[', ']' }));
                        }
                    }

                    // With a formatter that upper-cases, " b; [a],, b " gives "[B]", "[A]", "[B]",
                    // then "[A], [B]" with a count of 3.
                    IEnumerable<string> final;
                    if (AllowDuplicates)
                    {
                        //NOTE:  without the group by, it is now possible to have duplicate keycodes
                        //entered and potentially duplicate values if the same key with different values were typed in
                        final = from s in sets
                                orderby s
                                select s;
                    }
                    else
                    {
                        // Grouping removes exact duplicates after formatting, so entries that
                        // differed only before formatting merge into one. It also sorts.
                        final = from s in sets
                                group s by s into g
                                orderby g.Key
                                select g.Key;
                    }

                    //using the entered strings, format the output string with each one
                    //comma delimited
                    StringBuilder sb = new StringBuilder();
                    foreach (string s in final.ToList())
                    {
                        sb.Append(s + ", ");
                    }

                    // Strips the ", " left after the last entry.
                    value = sb.ToString().TrimEnd(new char[] { ' ', ',' });

                    //if value has zero if the lengh is zero, the is no formatting or valid entry in the box
                    if (this.parsedItemCount == 0 && value.Length == 0)
                    {
                        //set the all value and the parsedItemCount to -1 to return just [All] and
                        //flag this for no changes made
                        value = "[All]";
                        // Input made only of delimiters, such as ",;", reaches here with an empty
                        // result and becomes [All].
                        this.parsedItemCount = -1;
                    }
                }
            }
            else
            {
                value = "[All]";
                this.parsedItemCount = -1;
            }

            return value;
        }

        /// <summary>
        /// Will turn string into a list for use in the text box and all formatting of the text box takes place
        /// </summary>
        /// <param name="list"></param>
        public void SetText(List<string> list)
        {
            // When AllEnabled is set, the list is ignored. Otherwise entries are bracketed as
            // given, without the formatter, and an empty list leaves the text empty.
            if (this.AllEnabled)
            {
                this.Text = "[All]";
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                foreach (string s in list)
                {
                    sb.Append("[" + s + "], ");
                }

                this.Text = sb.ToString().Trim(new char[] { ',', ' ' });
            }
        }

        /// <summary>
        /// when the user presses enter, run the validation rules
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Replacing Text moves the caret, so the caret is put back at the end only if it
                // was there before formatting.
                bool wasAtEnd = (this.Text.Length == this.SelectionStart);

                DoValidation();

                if (wasAtEnd)
                {
                    this.SelectionStart = this.Text.Length;
                }
            }
            base.OnKeyUp(e);
        }

        /// <summary>
        /// Applies the validation formatting rules to the text that is displayed in the control
        /// </summary>
        private void DoValidation()
        {
            // Only text changed since focus entered is reformatted. enterValue is not updated
            // here, so after Enter formats the text, leaving the control formats the already
            // formatted text again.
            if (this.enterValue != this.Text && this.ListTextBoxFormatter != null)
            {
                // Raise the PrepareInput event so that the hosting application can prepare the input
                RaisePrepareInput();

                // PrepareInput handlers have already run, so they see the text as typed.
                this.Text = FormatInput(this.Text, this.ListTextBoxFormatter);

                //after formatting, determine if the text is [All]
                this.AllEnabled = this.Text == "[All]";

                //if there is parsed input, raise the event to notify the hosting application that
                //it can do some work with the value
                if (parsedItemCount != 0)
                {
                    // Raised for [All] (count -1) as well as for accepted entries. Skipped only
                    // when the formatter accepted nothing.
                    RaiseParseOutput();
                }
            }
        }

        /// <summary>
        /// Stores the value of the text in the textbox as it was on entry
        /// </summary>
        private string enterValue = "";

        /// <summary>
        /// Applies validation rules and returns the focus background color to normal
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLeave(EventArgs e)
        {
            // Validation runs before base.OnLeave so Leave handlers see the formatted text.
            DoValidation();
            base.OnLeave(e);

            //when this event starts, change the backcolor of the control
            this.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Hightlights the background of the control and stores the value of the text
        /// in the textbox as it was on entry
        /// </summary>
        /// <param name="e"></param>
        protected override void OnEnter(EventArgs e)
        {
            //store the initial value of the text in the textbox for comparison
            //on leave to determinen if the textbox value was modified
            this.enterValue = this.Text;

            //when control receives focus, change background color to white
            this.BackColor = SystemColors.Window;
            base.OnEnter(e);
        }

        /// <summary>
        /// Raises the ParseOutput event for the hosting application when
        /// the validation process runs and there is parsed input in the control text
        /// </summary>
        private void RaiseParseOutput()
        {
            if(this.ParseOutput != null)
            {
                this.ParseOutput();
            }
        }

        /// <summary>
        /// Raises the PrepareInput event for the hosting application and allows it
        /// to copy the textbox.Text to a variable to prepare it for formatting
        /// </summary>
        private void RaisePrepareInput()
        {
            if (this.PrepareInput != null)
            {
                this.PrepareInput();
            }
        }

        /// <summary>
        /// Cleans up the resources used by the control on dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Method that is used to initialize the control at run time.  Left mostly empty 
        /// for the user to customize their own initializations
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BackColor = SystemColors.Control;
            this.Text = "[All]";
            this.AllEnabled = true;
            this.AllowDuplicates = false;
        }
    }
}
