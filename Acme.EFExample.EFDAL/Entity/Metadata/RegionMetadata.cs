/*
 * Holds DataAnnotations rules for Region: each public object field is never assigned here and
 * serves only to carry validation, display, key and read-only attributes under a property name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Widgetsphere.EFCore.DataAccess;
namespace Acme.EFExample.EFDAL.Entity.Metadata
{
    /***************** NEVER CHANGE THIS CLASS *******************/
    public class RegionMetadata : IMetaData
    {
        /// <summary>
        /// Required and limited to 50 characters, with the error text and display label using "My
        /// Region Name".
        /// </summary>
        [Required(ErrorMessage = "'My Region Name' is required.")]
        [StringLength(50, ErrorMessage = "The property 'My Region Name' has a maximum length of 50")]
        [Display(Name = "My Region Name", Description = "", AutoGenerateField = true)]
        public object Name;
        /// <summary>
        /// Marked as the key, read-only and not editable.
        /// </summary>
        [Required(ErrorMessage = "'RegionId' is required.")]
        [Display(Name = "RegionId", Description = "", AutoGenerateField = true)]
        [ReadOnly(true)]
        [Key]
        [Editable(false)]
        public object RegionId;
        [Display(Name = "Square Miles", Description = "", AutoGenerateField = true)]
        public object SqMiles;
        [ReadOnly(true)]
        [StringLength(100, ErrorMessage = "The property CreatedBy has a maximum length of 100")]
        public object CreatedBy;
        [ReadOnly(true)]
        public object CreatedDate;
        [StringLength(100, ErrorMessage = "The property ModifiedBy has a maximum length of 100")]
        [ReadOnly(true)]
        public object ModifiedBy;
        [ReadOnly(true)]
        public object ModifiedDate;
        /// <summary>
        /// Timestamp marks the row-version property, which is read-only like the audit fields
        /// above.
        /// </summary>
        [ReadOnly(true)]
        [Timestamp]
        public object TimeStamp;
    }
}
