/*
 * Carries the modified details of an account as one plain object: the first, second and third
 * holders, bank, nominees and guardians, karta and coparceners, the Aadhaar and vid fields, and
 * the file names. It has no methods and no logic, so whatever a caller sets is exactly what a
 * reader gets, and it holds no database link of its own.
 */
namespace ldNSDLDLL.Class.Masters
{
    /// <summary>
    /// The modified details of an account as APC_ClientModification saves them: dates as dd/MM/yyyy,
    /// flags and numbers as text; Filename (POA links) and iccoparcenerfile (coparceners) name files
    /// in Filedirectory, the database server's directory.
    /// </summary>
    public class IClientModificationSaveParametres
    {
        /// <summary>
        /// Every member is an auto-property with no check, no conversion and no default, so a
        /// string left unset stays null.
        /// </summary>
        public string Bankaccno { get; set; }

        public string Bankadd1 { get; set; }

        public string Bankadd2 { get; set; }

        public string Bankadd3 { get; set; }

        public string Bankadd4 { get; set; }

        public string Bankifsccode { get; set; }

        public string Bankmicrcode { get; set; }

        public string Bankname { get; set; }

        public string Bankpin { get; set; }

        public string Banktype { get; set; }

        /// <summary>
        /// Clientadd1 to Clientadd4 give four address lines, and the bank, guardian, nominee and
        /// Clientfcadd sets follow the same four-line pattern.
        /// </summary>
        public string Clientadd1 { get; set; }

        public string Clientadd2 { get; set; }

        public string Clientadd3 { get; set; }

        public string Clientadd4 { get; set; }

        /// <summary>
        /// Because the date is held as text, nothing here checks it, so an impossible day or a date
        /// in another order is kept as given.
        /// </summary>
        public string Clientappdate { get; set; }

        public string Clientrefno { get; set; }

        public string Clientregno { get; set; }

        public string Clientauth { get; set; }

        public string Clientboid { get; set; }

        public string Clientclosurereason { get; set; }

        public string Clientclose { get; set; }

        public string Clientcommodity { get; set; }

        public string Clientdedstatus { get; set; }

        public string Clientdob { get; set; }

        public string Clientemail { get; set; }

        public string Clientfax { get; set; }

        public string Clientfcpin { get; set; }

        public string Clientfctel { get; set; }

        public string Clientfctype { get; set; }

        public string Clientfhname { get; set; }

        public string Clientinst { get; set; }

        public string Clientmobile { get; set; }

        public string Clientname { get; set; }

        /// <summary>
        /// Flags such as this one are strings, so the set of values is whatever the caller writes;
        /// this class compares or limits nothing.
        /// </summary>
        public string Clientnonominee { get; set; }

        public string Clientoccupation { get; set; }

        public string Clientpan { get; set; }

        public string Clientpin { get; set; }

        public string Clientshortname { get; set; }

        public string Clientsms { get; set; }

        public string Clienttel { get; set; }

        public string Guardianadd1 { get; set; }

        public string Guardianadd2 { get; set; }

        public string Guardianadd3 { get; set; }

        public string Guardianadd4 { get; set; }

        public string Guardianname { get; set; }

        public string Guardianpin { get; set; }

        /// <summary>
        /// The second and third nominees have their own Ic2nd and Ic3rd fields further down, each
        /// set with four address lines, a pin, contact details, a PAN, a share and a guardian.
        /// </summary>
        public string Nomineeadd1 { get; set; }

        public string Nomineeadd2 { get; set; }

        public string Nomineeadd3 { get; set; }

        public string Nomineeadd4 { get; set; }

        public string Nomineedob { get; set; }

        public string Nomineename { get; set; }

        public string Nomineenomineeminor { get; set; }

        public string Nomineepin { get; set; }

        public string Alternateemailid { get; set; }

        /// <summary>
        /// The fields prefixed Second and Third come in matching sets of name, PAN, mobile, email,
        /// SMS, auth and fh, one set for each prefix.
        /// </summary>
        public string Secondauth { get; set; }

        public string Secondemail { get; set; }

        public string Secondfh { get; set; }

        public string Secondmobile { get; set; }

        public string Secondname { get; set; }

        public string Secondpan { get; set; }

        public string Secondsms { get; set; }

        /// <summary>
        /// There is one name-change reason per holder, kept as three separate strings.
        /// </summary>
        public string Namechangereasonfirstholder { get; set; }

        public string Namechangereasonsecondholder { get; set; }

        public string Namechangereasonthirdholder { get; set; }

        public string Thirdauth { get; set; }

        public string Thirdemail { get; set; }

        public string Thirdfh { get; set; }

        public string Thirdmobile { get; set; }

        public string Thirdname { get; set; }

        public string Thirdpan { get; set; }

        public string Thirdsms { get; set; }

        /// <summary>
        /// Transactionno is the only int member, so unlike the rest it can't be null, and an unset
        /// transaction number reads as 0.
        /// </summary>
        public int Transactionno { get; set; }

        public string Clientfcadd1 { get; set; }

        public string Clientfcadd2 { get; set; }

        public string Clientfcadd3 { get; set; }

        public string Clientfcadd4 { get; set; }

        public string Clientfcfax { get; set; }

        public string Icdob2ndminornominee { get; set; }

        public string Icdob3rdminornominee { get; set; }

        public string Referenceno { get; set; }

        public string Rgessflag { get; set; }

        public string BSDA { get; set; }

        public string Estatement { get; set; }

        public string Receiveannualreports { get; set; }

        public string Emailidfamilyflag { get; set; }

        public string Mobilenumberfamilyflag { get; set; }

        public string Proofofaddresssubmitted { get; set; }

        public string Positiveconfirmation { get; set; }

        public string Saral { get; set; }

        public string Shreceiveannualreports { get; set; }

        /// <summary>
        /// The dates of birth of the second and third holders are plain strings, like every date
        /// here.
        /// </summary>
        public string Dobsecondholder { get; set; }

        public string Shemailidfamilyflag { get; set; }

        public string Shmobilenumberfamilyflag { get; set; }

        public string Threceiveannualreports { get; set; }

        public string Dobthirdholder { get; set; }

        public string Themailidfamilyflag { get; set; }

        public string Thmobilenumberfamilyflag { get; set; }

        public string Clmodificationclosurereason { get; set; }

        public string Ic1stguardianemailid { get; set; }

        public string Ic1stguardianmobileno { get; set; }

        public string Ic1stguardiantelno { get; set; }

        public string Ic1stnomineeaadhaarid { get; set; }

        public string Ic1stnomineenemailid { get; set; }

        public string Ic1stnomineenmobileno { get; set; }

        public string Ic1stnomineentelno { get; set; }

        public string Ic1stnomineepan { get; set; }

        /// <summary>
        /// A share percentage is text, so a value such as 33.33 stays exactly as typed, with no
        /// rounding and no check here that the three shares add up to 100.
        /// </summary>
        public string Ic1stnomineesharepercentage { get; set; }

        public string Ic2ndaltemailid { get; set; }

        public string Ic2ndguardianaddress1 { get; set; }

        public string Ic2ndguardianaddress2 { get; set; }

        public string Ic2ndguardianaddress3 { get; set; }

        public string Ic2ndguardianaddress4 { get; set; }

        public string Ic2ndguardianemailid { get; set; }

        public string Ic2ndguardianmobileno { get; set; }

        public string Ic2ndguardianpincode { get; set; }

        public string Ic2ndguardiantelno { get; set; }

        public string Ic2ndminornomineeguardianname { get; set; }

        public string Ic2ndnomineeaadhaarid { get; set; }

        public string Ic2ndnomineeaddress1 { get; set; }

        public string Ic2ndnomineeaddress2 { get; set; }

        public string Ic2ndnomineeaddress3 { get; set; }

        public string Ic2ndnomineeaddress4 { get; set; }

        /// <summary>
        /// Ic2ndnomineeguardiansame1st, like Ic3rdnomineeguardiansame1st, is a text flag; the
        /// guardian fields of that nominee are still separate members, and this class does not fill
        /// them from the first guardian.
        /// </summary>
        public string Ic2ndnomineeguardiansame1st { get; set; }

        public string Ic2ndnomineename { get; set; }

        public string Ic2ndnomineenemailid { get; set; }

        public string Ic2ndnomineenmobileno { get; set; }

        public string Ic2ndnomineentelno { get; set; }

        public string Ic2ndnomineepan { get; set; }

        public string Ic2ndnomineepincode { get; set; }

        public string Ic2ndnomineesharepercentage { get; set; }

        public string Ic3rdaltemailid { get; set; }

        public string Ic3rdguardianaddress1 { get; set; }

        public string Ic3rdguardianaddress2 { get; set; }

        public string Ic3rdguardianaddress3 { get; set; }

        public string Ic3rdguardianaddress4 { get; set; }

        public string Ic3rdguardianemailid { get; set; }

        public string Ic3rdguardianmobileno { get; set; }

        public string Ic3rdguardianpincode { get; set; }

        public string Ic3rdguardiantelno { get; set; }

        public string Ic3rdminornomineeguardianname { get; set; }

        public string Ic3rdnomineeaadhaarid { get; set; }

        public string Ic3rdnomineeaddress1 { get; set; }

        public string Ic3rdnomineeaddress2 { get; set; }

        public string Ic3rdnomineeaddress3 { get; set; }

        public string Ic3rdnomineeaddress4 { get; set; }

        public string Ic3rdnomineeguardiansame1st { get; set; }

        public string Ic3rdnomineename { get; set; }

        public string Ic3rdnomineenemailid { get; set; }

        public string Ic3rdnomineenmobileno { get; set; }

        public string Ic3rdnomineentelno { get; set; }

        public string Ic3rdnomineepan { get; set; }

        public string Ic3rdnomineepincode { get; set; }

        public string Ic3rdnomineesharepercentage { get; set; }

        /// <summary>
        /// From here on, several names start with a lower-case letter; these are the property names
        /// as they stand, so code that sets them by name must match the case exactly.
        /// </summary>
        public string icupiid { get; set; }

        public string icaadhaarauthenticatedwithuidai { get; set; }

        public string icreasonfornonupdationofaadhaar { get; set; }

        public string icshaadhaarauthwithuidai { get; set; }

        public string icshreasonfornonupofaadhaar { get; set; }

        public string icthaadhaarauthwithuidai { get; set; }

        public string icthreasonfornonupofaadhaar { get; set; }

        public string iddateofformation { get; set; }

        public string icfathersnameofkarta { get; set; }

        public string icnameofkarta { get; set; }

        public string icpanofkarta { get; set; }

        /// <summary>
        /// ingenderofkarta, inancestralflag, inaadhaarofkarta and innumberofcoparcenersormembers
        /// are all strings, the member count included, so any arithmetic on that count needs a
        /// parse first.
        /// </summary>
        public string ingenderofkarta { get; set; }

        public string inancestralflag { get; set; }

        public string inaadhaarofkarta { get; set; }

        public string iddobofkarta { get; set; }

        public string innumberofcoparcenersormembers { get; set; }

        public string iccoparcenerfile { get; set; }

        public string iciscoparcenermodify { get; set; }

        public string iddocumentreceiveddate { get; set; }

        public string Iccustodialflag { get; set; }

        public string Icflagforsharepercentage { get; set; }

        /// <summary>
        /// Firstholderaadhaar to Thirdholderaadhaar hold one Aadhaar string per holder, and the
        /// Aadhaar authentication and reason fields above follow the same one-per-holder pattern.
        /// </summary>
        public string Firstholderaadhaar { get; set; }

        public string Secondholderaadhaar { get; set; }

        public string Thirdholderaadhaar { get; set; }

        /// <summary>
        /// This holds a directory name only; nothing in this class opens, lists or checks it.
        /// </summary>
        public string Filedirectory { get; set; }

        /// <summary>
        /// Ispoamodify is a text flag kept apart from Filename, so setting one does not set the
        /// other.
        /// </summary>
        public string Ispoamodify { get; set; }

        public string Filename { get; set; }

        public string icgsecidtflag { get; set; }

        /// <summary>
        /// There is one vid string each for the karta, the three holders and the three nominees,
        /// seven in all.
        /// </summary>
        public string icvidkarta { get; set; }

        public string icvidfirstholder { get; set; }

        public string icvidsecondholder { get; set; }

        public string icvidthirdholder { get; set; }

        public string icvidfirstnominee { get; set; }

        public string icvidsecondnominee { get; set; }

        public string icvidthirdnominee { get; set; }
    }
}
