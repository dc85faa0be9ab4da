/*
 * Declares the data-annotation rules for SystemUser's properties as attributed fields named after
 * them: length limits, required fields, display names, the key, and read-only audit and
 * concurrency columns. The fields are typed object and nothing here sets or reads them; only their
 * attributes carry the rules.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Entity.Metadata
{
	/// <summary>
	/// Validation and display rules for SystemUser. CustomerMetadata inherits them.
	/// </summary>
	public class SystemUserMetadata : IMetaData
	{
        /// <summary>
        /// StringLength only limits the length, and DataAnnotations lets a null value pass it, so
        /// an empty Address is accepted; only Required rejects null.
        /// </summary>
        [StringLength(50, ErrorMessage = "The property 'Address' has a maximum length of 50")]
		[Display(Description = "", Name = "Address", AutoGenerateField = true)]
		public object Address;
		
        [StringLength(50, ErrorMessage = "The property 'City' has a maximum length of 50")]
		[Display(Description = "", Name = "City", AutoGenerateField = true)]
		public object City;
		
		/// <summary>
		/// CountryId and RegionId carry no length or Required rule, so leaving them empty breaks
		/// none of these rules.
		/// </summary>
		[Display(Description = "", Name = "Country", AutoGenerateField = true)]
		public object CountryId;
		
        [StringLength(50, ErrorMessage = "The property 'Email' has a maximum length of 50")]
		[Display(Description = "", Name = "Email", AutoGenerateField = true)]
		public object Email;
		
        [StringLength(50, ErrorMessage = "The property 'Fax' has a maximum length of 50")]
		[Display(Description = "", Name = "Fax", AutoGenerateField = true)]
		public object Fax;
		
        /// <summary>
        /// FirstName, LastName and UserId are the only fields marked Required.
        /// </summary>
        [Required(ErrorMessage = "'First Name' is required.")]
        [StringLength(50, ErrorMessage = "The property 'First Name' has a maximum length of 50")]
		[Display(Description = "", Name = "First Name", AutoGenerateField = true)]
		public object FirstName;
		
        [Required(ErrorMessage = "'Last Name' is required.")]
        [StringLength(50, ErrorMessage = "The property 'Last Name' has a maximum length of 50")]
		[Display(Description = "", Name = "Last Name", AutoGenerateField = true)]
		public object LastName;
		
        [StringLength(50, ErrorMessage = "The property 'Phone' has a maximum length of 50")]
		[Display(Description = "", Name = "Phone", AutoGenerateField = true)]
		public object Phone;
		
        [StringLength(50, ErrorMessage = "The property 'Postal Code' has a maximum length of 50")]
		[Display(Description = "", Name = "Postal Code", AutoGenerateField = true)]
		public object PostalCode;
		
		[Display(Description = "", Name = "Region", AutoGenerateField = true)]
		public object RegionId;
		
        [Key()]
        [Editable(false)]
        [ReadOnly(true)]
        [Required(ErrorMessage = "'UserId' is required.")]
		[Display(Description = "", Name = "UserId", AutoGenerateField = true)]
		public object UserId;
		
        /// <summary>
        /// The audit fields have no Display attribute, and the names here allow 100 characters
        /// against 50 for the user's own text fields.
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
        /// Timestamp marks the row-version column used for optimistic concurrency checks.
        /// </summary>
        [Timestamp()]
        [ReadOnly(true)]
		public object TimeStamp;
		
		public SystemUserMetadata()
		{
		}
	}
}
