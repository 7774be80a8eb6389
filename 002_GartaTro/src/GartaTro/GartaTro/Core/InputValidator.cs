/*
 * Checks temperature text typed so far: a parsed number is accepted only strictly between -1000
 * and 1000, while empty text, a lone sign or point, or a sign followed by a point passes as
 * partial input.
 */
using System.Text.RegularExpressions;

namespace GartaTro.Core
{
    public class InputValidator
    {
        public bool IsValidTemperature(string temperatureText)
        {
            bool result;
            result = float.TryParse(temperatureText, out float tempValue);
            if (!result && (temperatureText.Length <= 2 && Regex.IsMatch(temperatureText, "^[-+]?[.]?$")))
            {
                result = true;
            }
            else if (result)
            {
                if (tempValue <= -1000 || tempValue >= 1000)
                {
                    result = false;
                }
            }

            return result;
        }
    }
}
