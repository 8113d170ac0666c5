/*
 * Booking record holding a contact number and a time for the user whose id is stored in UId.
 */
namespace SalonWebsite.Models
{
    public class Info
    {
        public int UId { get; set; }
        public string ContactNo { get; set; }
        public string Time { get; set; }
        public virtual User User { get; set; }
    }
}
