using System.Windows.Forms;

namespace ScopCommon
{
    /// <summary>
    /// WinForms helpers that put text and tooltips on controls and check numeric input, using
    /// language list index 150 for the title and 256 for the default message.
    /// </summary>
    public class UserInputHandler
    {
        /// <summary>
        /// Prints out the provided userfriendly text to the passed in item together with its tooltip
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem">Label which should display the provided input as text </param>
        /// <param name="text">the text that should display</param>
        public static void setTooltipAndText(ToolTip usedToolTip, Label usedItem, string text)
        {
            usedItem.Text = text;
            usedToolTip.SetToolTip(usedItem, text);
        }
        /// <summary>
        /// Prints out the provided userfriendly texts to the passed in item together with its tooltip text
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem"> Label which should display the provided itemText as text</param>
        /// <param name="itemText">the text that should display</param>
        /// <param name="tooltipText">the text that should display in the tooltip associated with the item</param>
        public static void setTooltipAndText(ToolTip usedToolTip, Label usedItem,string itemText, string tooltipText)
        {
            usedItem.Text = itemText;
            usedToolTip.SetToolTip(usedItem, tooltipText);
        }
        /// <summary>
        /// Prints out the provided userfriendly text to the passed in item together with its tooltip
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem">TabPage which should display the provided input as text </param>
        /// <param name="text">the text that should display</param>
        public static void setTooltipAndText(ToolTip usedToolTip, TabPage usedItem, string text)
        {
            usedItem.Text = text;
            usedToolTip.SetToolTip(usedItem, text);
        }

        /// <summary>
        /// Prints out the provided userfriendly text to the passed in item together with its tooltip
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem">GroupBox which should display the provided input as text </param>
        /// <param name="text">the text that should display</param>
        public static void setTooltipAndText(ToolTip usedToolTip, GroupBox usedItem, string text)
        {
            usedItem.Text = text;
            usedToolTip.SetToolTip(usedItem, text);
        }

        /// <summary>
        /// Prints out the provided userfriendly text to the passed in item together with its tooltip
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem">Button which should display the provided input as text </param>
        /// <param name="text">the text that should display</param>
        public static void setTooltipAndText(ToolTip usedToolTip, Button usedItem, string text)
        {
            usedItem.Text = text;
            usedToolTip.SetToolTip(usedItem, text);
        }

        /// <summary>
        /// Prints out the provided userfriendly text to the passed in item together with its tooltip
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem">CheckBox which should display the provided input as text </param>
        /// <param name="text">the text that should display</param>
        public static void setTooltipAndText(ToolTip usedToolTip, CheckBox usedItem, string text)
        {
            usedItem.Text = text;
            usedToolTip.SetToolTip(usedItem, text);
        }

        /// <summary>
        /// Prints out the provided userfriendly text to the passed in item together with its tooltip
        /// </summary>
        /// <param name="usedToolTip">tooltip that the text and item should be added to</param>
        /// <param name="usedItem">RadioButton which should display the provided input as text </param>
        /// <param name="text">the text that should display</param>
        public static void setTooltipAndText(ToolTip usedToolTip, RadioButton usedItem, string text)
        {
            usedItem.Text = text;
            usedToolTip.SetToolTip(usedItem, text);
        }

        /// <summary>
        /// Finds the value of the inputString. 
        /// An MessageBox with informneted about the an error in the usedTextbox will be displayed if
        /// the condition is not fullfilled.
        /// </summary>
        /// <param name="usedTextbox"></param>
        /// <param name="defaultValue"></param>
        /// <param name="languageList"></param>
        /// <param name="onlyZeroAndLarger"></param>
        /// <returns></returns>
        public static double verifyInput(TextBox usedTextbox, double defaultValue, string[] languageList,
                                         bool onlyZeroAndLarger)
        {
            double output;
            // Parsing uses the current culture, so the decimal separator depends on the user's
            // locale.
            if (!double.TryParse(usedTextbox.Text, out output)) //First we look to se if there is a value.
            {
                output = defaultValue; //The default value it set to the output variable
                MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], usedTextbox.Text,
                                              languageList[256], defaultValue));
            }
            else if (output <= 0 && onlyZeroAndLarger) //Check to se that the value is  > 0. This is necessary in some inputs.
            {
                output = defaultValue;
                MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], usedTextbox.Text,
                                              languageList[256], defaultValue));
            }
            // Writes the accepted value back so the box always shows what was used.
            usedTextbox.Text = output.ToString(); // Reset box to som valid value
            return output;
        }

        public enum CheckZeroVal { onlyLargerThanZero, onlyLargerThanOrEqualToZero} // it could be extended with more items

        /// <summary>
        /// Contains extra functionalities in comparison to the other verify input function.
        /// Checks the input in the usedTextbox and makes sure that it fullfills all the requirements.
        /// </summary>
        /// <param name="usedTextbox"></param>
        /// <param name="defaultValue"></param>
        /// <param name="languageList"></param>
        /// <param name="checkZeroVal"></param>
        /// <returns></returns>
        public static int verifyInput(TextBox usedTextbox, int defaultValue, string[] languageList, CheckZeroVal checkZeroVal)
        {
            double output;
            int intOutput;
            if (!double.TryParse(usedTextbox.Text, out output)) //First we look to se if there is a value. 
            {
                output = defaultValue;
                MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], usedTextbox.Text,
                                              languageList[256], defaultValue));
            }
            // Runs after the default has been applied, so a default that breaks the rule triggers
            // a second message.
            switch (checkZeroVal)
            {
                case CheckZeroVal.onlyLargerThanZero:
                    if (output <= 0)
                    {
                        output = defaultValue;
                        MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], usedTextbox.Text,
                                                      languageList[256], defaultValue));
                    }

                    break;
                case CheckZeroVal.onlyLargerThanOrEqualToZero:
                    if (output < 0)
                    {
                        output = defaultValue;
                        MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], usedTextbox.Text,
                                                      languageList[256], defaultValue));
                    }

                    break;

            }

            // Rounds to nearest even on .5 (2.5 becomes 2); values outside the int range overflow
            // when cast.
            intOutput = (int)System.Math.Round(output);
            usedTextbox.Text = intOutput.ToString(); //To be shore that the text box has the correkt value
            return intOutput;
        }


        /// <summary>
        /// Finds the value of the inputString. 
        /// An MessageBox with informneted about the an error in the inputString will be displayed if
        /// the condition is not fullfilled.
        /// </summary>
        /// <param name="inputString"></param>
        /// <param name="defaultValue"></param>
        /// <param name="languageList"></param>
        /// <param name="onlyZeroAndLarger"></param>
        /// <returns></returns>
        public static string verifyInput(string inputString, double defaultValue, string[] languageList,
                                         bool onlyZeroAndLarger)
        {
            double output;
            string OutputAsStr;
            if (!double.TryParse(inputString, out output)) //First we look to se if there is a value.
            {
                output = defaultValue; //The default value it set to the output variable
                MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], inputString,
                                              languageList[256], defaultValue));
            }
            else if (output <= 0 && onlyZeroAndLarger) //Check to se that the value is  > 0. This is necessary in some inputs.
            {
                output = defaultValue;
                MessageBox.Show(string.Format("{0}: {1}. {2} {3}", languageList[150], inputString,
                                              languageList[256], defaultValue));
            }
            // The caller receives the string form; no control is changed.
            OutputAsStr = output.ToString();
            return OutputAsStr;
        }

        /// <summary>
        /// If there is not input i provided a box indicates with an error.
        /// Returns whether the textbox contains any text.
        /// </summary>
        /// <param name="usedTextbox"></param>
        /// <param name="languageList"></param>
        public static bool verifyInput(TextBox usedTextbox, string[] languageList)
        {
            // Only an exactly empty string fails; whitespace passes.
            if (usedTextbox.Text == string.Empty)
            {
                MessageBox.Show(languageList[148], languageList[150], MessageBoxButtons.OK);//A set num must be selected EN001 / ED001
                return false;
            }
            return true;
        }



    }
}
