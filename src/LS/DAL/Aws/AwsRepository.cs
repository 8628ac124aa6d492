using System.Data;

namespace LS.DAL.Aws
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class AwsRepository
    {
        // WR-3: the asset page's AWS summary (Asset/Summary/Aws.aspx)
        public DataTable GetInstanceByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSInstance WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));

        public DataTable GetContainerByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSContainer WHERE AssetId = @assetId", DB.NewDBParameter("@assetId", assetId));

        public DataTable GetContainerById(int awsContainerId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSContainer WHERE AWSContainerId = @id", DB.NewDBParameter("@id", awsContainerId));

        public DataTable GetAmiById(int awsAmiId) => DB.ExecuteDataset("SELECT * FROM tblAWSAmi WHERE AWSAmiId = @id", DB.NewDBParameter("@id", awsAmiId));

        public DataTable GetSubnetById(int awsSubnetId) => DB.ExecuteDataset("SELECT * FROM tblAWSSubnet WHERE AWSSubnetId = @id", DB.NewDBParameter("@id", awsSubnetId));

        public DataTable GetHostById(int awsHostId) => DB.ExecuteDataset("SELECT * FROM tblAWSHost WHERE AWSHostId = @id", DB.NewDBParameter("@id", awsHostId));

        public DataTable GetElasticGpusByInstanceId(int awsInstanceId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSElasticGpu WHERE AWSInstanceId = @id ORDER BY ElasticGpuId", DB.NewDBParameter("@id", awsInstanceId));

        public DataTable GetProductCodesByInstanceId(int awsInstanceId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSProductCode WHERE AWSInstanceId = @id ORDER BY ProductCodeId", DB.NewDBParameter("@id", awsInstanceId));

        // WR-3b: the AWS sections of an instance's and a VPC's asset page (Asset/Aws/SummarySections/*.aspx)
        public DataTable GetSubnetsByContainerId(int awsContainerId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSSubnet WHERE AWSContainerId = @id ORDER BY SubnetId", DB.NewDBParameter("@id", awsContainerId));

        public DataTable GetSubnetIpv6CidrBlocks(int awsSubnetId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSSubnetIpv6CidrBlock WHERE AWSSubnetId = @id", DB.NewDBParameter("@id", awsSubnetId));

        public DataTable GetInstanceSecurityGroups(int awsInstanceId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSInstanceSecurityGroup WHERE AWSInstanceId = @id", DB.NewDBParameter("@id", awsInstanceId));

        public DataTable GetSecurityGroupById(int awsSecurityGroupId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSSecurityGroup WHERE AWSSecurityGroupId = @id", DB.NewDBParameter("@id", awsSecurityGroupId));

        public DataTable GetSecurityGroupPermissions(int awsSecurityGroupId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSSecurityGroupPermission WHERE AWSSecurityGroupId = @id", DB.NewDBParameter("@id", awsSecurityGroupId));

        public DataTable GetSecurityGroupPermissionIpRanges(int awsSecurityGroupPermissionId) =>
            DB.ExecuteDataset("SELECT * FROM tblAWSSecurityGroupPermissionIpRange WHERE AWSSecurityGroupPermissionId = @id ORDER BY CidrIp",
                DB.NewDBParameter("@id", awsSecurityGroupPermissionId));

        // the tables the sections list as they are: one column per field shown
        public DataTable GetTagsByInstanceId(int awsInstanceId) =>
            DB.ExecuteDataset("SELECT `Key`, `Value` FROM tblAWSTag WHERE AWSInstanceId = @id ORDER BY `Key`", DB.NewDBParameter("@id", awsInstanceId));

        public DataTable GetVolumesByInstanceId(int awsInstanceId) =>
            DB.ExecuteDataset("SELECT VolumeId, DeviceName, Size, VolumeType, State, Encrypted, AttachTime FROM tblAWSVolume WHERE AWSInstanceId = @id ORDER BY DeviceName",
                DB.NewDBParameter("@id", awsInstanceId));

        public DataTable GetNetworkInterfacesByInstanceId(int awsInstanceId) =>
            DB.ExecuteDataset("SELECT NetworkInterfaceId, Description, MacAddress, PrivateIpAddress, PrivateDns, Status FROM tblAWSNetworkInterface" +
                              " WHERE AWSInstanceId = @id ORDER BY NetworkInterfaceId", DB.NewDBParameter("@id", awsInstanceId));

        public DataTable GetInstancesByContainerId(int awsContainerId) =>
            DB.ExecuteDataset("SELECT a.AssetName AS Name, i.InstanceId, i.InstanceType, i.State, ami.ImageId AS AMIGroupID, i.AssetId FROM tblAWSInstance i" +
                              " LEFT JOIN tblAssets a ON a.AssetID = i.AssetId LEFT JOIN tblAWSAmi ami ON ami.AWSAmiId = i.AWSAmiId" +
                              " WHERE i.AWSContainerId = @id ORDER BY a.AssetName", DB.NewDBParameter("@id", awsContainerId));

        public DataTable GetSecurityGroupsByContainerId(int awsContainerId) =>
            DB.ExecuteDataset("SELECT GroupId, Name, Description, LastChanged FROM tblAWSSecurityGroup WHERE AWSContainerId = @id ORDER BY Name",
                DB.NewDBParameter("@id", awsContainerId));

        public DataTable GetInstanceInformationByAssetId(int assetId) =>
            DB.ExecuteDataset("SELECT InstanceId, InstanceType, State, Platform, Architecture, Kernel, CoreCount, ThreadsPerCore, CpuCredits, Environment," +
                              " Hypervisor, InstanceProfileArn, InstanceProfileId, KeyPairName, PublicDnsName, PublicIpAddress, RootDeviceName, RootDeviceType," +
                              " VirtualizationType, GroupName, LifeCycle, Region, AvailabilityZone FROM tblAWSInstance WHERE AssetId = @assetId",
                DB.NewDBParameter("@assetId", assetId));
    }
}
