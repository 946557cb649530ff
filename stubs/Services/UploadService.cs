// Stand-in for the profile upload / version-check service, which can't be had here: the same
// service contract as the client in Process, hosted with a WCF ServiceHost (basicHttpBinding). It
// checks what a receiver would and stores each summary it accepts as XML in a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using BRAVEDOR.FenlaRex.SkillPro.Process.ProfileUploadService;

namespace SkillPro.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class UploadService : IProfileSummaryUpload
    {
        private readonly Version latestVersion;
        private readonly string storeFolder;

        public UploadService(Version latestVersion, string storeFolder)
        {
            this.latestVersion = latestVersion;
            this.storeFolder = storeFolder;
            Directory.CreateDirectory(storeFolder);
        }

        /// <summary>
        /// Hosts the service at the address until the host is closed.
        /// </summary>
        public static ServiceHost Host(Uri address, Version latestVersion, string storeFolder)
        {
            ServiceHost host = new ServiceHost(new UploadService(latestVersion, storeFolder), address);
            host.AddServiceEndpoint(typeof(IProfileSummaryUpload), new BasicHttpBinding() { MaxReceivedMessageSize = 16 * 1024 * 1024 }, "");
            host.Open();
            return host;
        }

        public VersionCheckResponse VersionCheck(string analystId, string internalId, Version version)
        {
            bool newer = version < latestVersion;
            return new VersionCheckResponse()
            {
                NewVersionAvailable = newer,
                Message = newer ? string.Format("SkillPro {0} is available (you have {1}). Please install the update.", latestVersion, version) : string.Empty
            };
        }

        public ProfileSummaryUploadResponse UploadProfile(string analystId, string internalId, ProfileSummary profileSummary)
        {
            if (profileSummary == null)
            {
                throw new FaultException<ProfileSummmaryUploadFault>(new ProfileSummmaryUploadFault()
                {
                    ErrorType = UploadErrorCode.InvalidBody,
                    Message = "The upload holds no profile summary.",
                    FailedBodyElements = new[] { "ProfileSummary" }
                }, "The upload holds no profile summary.");
            }

            if (!Guid.TryParse(internalId, out _) || analystId != profileSummary.AnalystId.ToString())
            {
                return Failure(UploadErrorCode.InvalidCredentials, "The credentials do not match the analyst of the profile.", "AnalystId");
            }

            List<string> failed = new List<string>();
            if (string.IsNullOrWhiteSpace(profileSummary.ProfileSummaryId)) failed.Add("ProfileSummaryId");
            if (profileSummary.Sessions == null || profileSummary.Sessions.Length == 0) failed.Add("Sessions");
            if (failed.Count > 0)
            {
                return Failure(UploadErrorCode.MissingRequiredElements, "Required elements are missing.", failed.ToArray());
            }

            using (FileStream file = File.Create(Path.Combine(storeFolder, profileSummary.ProfileSummaryId + ".xml")))
            {
                new DataContractSerializer(typeof(ProfileSummary)).WriteObject(file, profileSummary);
            }
            return new ProfileSummaryUploadResponse() { ErrorCode = UploadErrorCode.Success, Description = "Profile received." };
        }

        private static ProfileSummaryUploadResponse Failure(UploadErrorCode code, string description, params string[] failedElements)
        {
            return new ProfileSummaryUploadResponse() { ErrorCode = code, Description = description, FailedBodyElements = failedElements };
        }
    }
}
