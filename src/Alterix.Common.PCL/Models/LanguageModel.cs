/*
 * Plain settable record describing one language entry.
 */
namespace Alterix.Common.PCL.Models
{
    public class LanguageModel
    {
        public int Id { get; set; }
        public bool IsActive { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string Culture { get; set; }
    }
}
