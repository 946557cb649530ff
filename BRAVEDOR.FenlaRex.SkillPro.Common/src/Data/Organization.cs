/*
 * A plain holder for an organization's name, division, contact person and title, email, two phone
 * numbers, fax and street address, with no checks or defaults, so every property starts null.
 */
namespace BRAVEDOR.FenlaRex.SkillPro.Common.Data
{
    public class Organization
    {
        public string OrganizationName { get; set; }
        public string Division { get; set; }
        public string Contact { get; set; }
        public string Title { get; set; }
        public string Email { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public string Fax { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
    }
}
