/*
 * Adds Customer-specific data-annotation rules on top of those inherited from SystemUserMetadata.
 * Its object fields carry meaning through their attributes, not their values. Code is required and
 * at most 10 characters, CompanyName is required and at most 50, and CustomerTypeId and MyInt are
 * required. UserId is the read-only key, matching the UserId shared with the system user row.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Entity.Metadata
{
	public class CustomerMetadata:SystemUserMetadata, IMetaData
	{
		[Display(Description = "Determines if this customer is active", Name = "Active", AutoGenerateField = true)]
		public object Active;
		
		/// <summary>
		/// Range bounds are inclusive: 1900 and 2020 pass, while 1899 or 2021 fail validation.
		/// </summary>
		[Range(1900, 2020)]
		[Display(Description = "", Name = "Birth Year", AutoGenerateField = true)]
		public object BirthYear;
		
        [Required(ErrorMessage = "'Customer Code' is required.")]
        [StringLength(10, ErrorMessage = "The property 'Customer Code' has a maximum length of 10")]
		[Display(Description = "", Name = "Customer Code", AutoGenerateField = true)]
		public object Code;
		
        [Required(ErrorMessage = "'Company Name' is required.")]
        [StringLength(50, ErrorMessage = "The property 'Company Name' has a maximum length of 50")]
		[Display(Description = "", Name = "Company Name", AutoGenerateField = true)]
		public object CompanyName;
		
        [Required(ErrorMessage = "'Customer Type' is required.")]
		[Display(Description = "", Name = "Customer Type", AutoGenerateField = true)]
		public object CustomerTypeId;
		
        [Required(ErrorMessage = "'MyInt' is required.")]
		[Display(Description = "", Name = "MyInt", AutoGenerateField = true)]
		public object MyInt;
		
        [Key()]
        [Editable(false)]
        [ReadOnly(true)]
        [Required(ErrorMessage = "'UserId' is required.")]
		[Display(Description = "", Name = "UserId", AutoGenerateField = true)]
		public object UserId;
		
        /// <summary>
        /// The audit fields are read-only but not marked required; the two user-name fields cap at
        /// 100 characters.
        /// </summary>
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
        /// Timestamp marks the row-version field used for concurrency checks.
        /// </summary>
        [Timestamp()]
        [ReadOnly(true)]
		public object TimeStamp;
		
		public CustomerMetadata()
		{
		}
	}
}
