/*
 * Holds the DataAnnotations metadata that CustomerType links to through its MetadataType
 * attribute. The fields are typed object because only the attributes on them are read, by name,
 * for the matching entity properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;

using Widgetsphere.EFCore.DataAccess;

namespace Acme.EFExample.EFDAL.Entity.Metadata
{
    public class CustomerTypeMetadata : IMetaData
    {
        #region MetaData
        
        #region CustomerTypeId

        /// <summary>
        /// Required, and neither editable nor read-write, because it is the entity key.
        /// </summary>
        [Required(ErrorMessage = "'CustomerTypeId' is required.")]
        [Key]
        [Editable(false)]
        [Display(AutoGenerateField = true, Description = "", Name = "CustomerTypeId")]
        [ReadOnly(true)]
        public object CustomerTypeId;
        #endregion


        #region Name 

        /// <summary>
        /// The limit of 50 matches GetMaxLength and the Name setter on the entity.
        /// </summary>
        [Display(AutoGenerateField = true, Description = "", Name = "Name")]
        [StringLength(50, ErrorMessage = "The property 'Name' has a maximum length of 50")]
        public object Name;
        #endregion
        #region CreatedBy 

        /// <summary>
        /// The 100-character limits on the audit names are declared only here.
        /// </summary>
        [StringLength(100, ErrorMessage = "The property CreatedBy has a maximum length of 100")]
        [ReadOnly(true)]
        public object CreatedBy;
        #endregion

        #region CreatedDate 

        [ReadOnly(true)]
        public object CreatedDate;
        #endregion
        #region ModifiedBy 

        [ReadOnly(true)]
        [StringLength(100, ErrorMessage = "The property ModifiedBy has a maximum length of 100")]
        public object ModifiedBy;
        #endregion

        #region ModifiedDate 

        [ReadOnly(true)]
        public object ModifiedDate;
        #endregion

        #region TimeStamp 

        /// <summary>
        /// Marks the row version as a concurrency token.
        /// </summary>
        [Timestamp]
        [ReadOnly(true)]
        public object TimeStamp;
        #endregion

    
        #endregion
    }
}
