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
    }
}
