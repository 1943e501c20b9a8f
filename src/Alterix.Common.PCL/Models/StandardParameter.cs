/*
 * One row of distribution parameters for a measure type, sex and gestational week. Key joins Type,
 * Sex and GA for dictionary lookup.
 */
using System;

namespace Alterix.Common.PCL.Models
{
    public class StandardParameter
    {
        public string Key
        {
            // There is no separator between the parts. For example, Type "X", Sex "Male" and GA 30
            // give "XMale30".
            get { return string.Format("{0}{1}{2}", Type, Sex, GestationalAge); }
        }

        public string Type { get; set; }
        public double Mu { get; set; }
        public double Sigma { get; set; }
        public double Nu { get; set; }
        public double Tau { get; set; }
        public string Sex { get; set; }
        public int GestationalAge { get; set; }
    }
}
