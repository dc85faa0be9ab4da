/*
 * Supplies data-annotation rules for the Country entity. Its public object fields hold no values
 * of their own; only their validation and display attributes matter. CountryId is the required,
 * read-only key, and Name is required and limited to 100 characters. The audit and TimeStamp
 * fields are read-only.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Entity.Metadata
{
	public class CountryMetadata:IMetaData
	{
        [Editable(false)]
        [Required(ErrorMessage = "'CountryId' is required.")]
        [Key()]
        [ReadOnly(true)]
		[Display(Description = "", Name = "CountryId", AutoGenerateField = true)]
		public object CountryId;
		
        [Required(ErrorMessage = "'Name' is required.")]
        [StringLength(100, ErrorMessage = "The property 'Name' has a maximum length of 100")]
		[Display(Description = "", Name = "Name", AutoGenerateField = true)]
		public object Name;
		
        [ReadOnly(true)]
        [StringLength(100, ErrorMessage = "The property CreatedBy has a maximum length of 100")]
		public object CreatedBy;
		
        [ReadOnly(true)]
		public object CreatedDate;
		
        [ReadOnly(true)]
        [StringLength(100, ErrorMessage = "The property ModifiedBy has a maximum length of 100")]
		public object ModifiedBy;
		
        [ReadOnly(true)]
		public object ModifiedDate;
		
        /// <summary>
        /// Marks the row-version field used for concurrency checks.
        /// </summary>
        [Timestamp()]
        [ReadOnly(true)]
		public object TimeStamp;
		
		public CountryMetadata()
		{
		}
	}
}
