using System.Collections.Generic;
using LS.DAL;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    public class PerformanceTargetController
    {
        private readonly PerformanceTargetRepository _repository;

        public PerformanceTargetController(PerformanceTargetRepository repository)
        {
            _repository = repository;
        }

        public List<PerformanceTarget> GetPerformanceTargets() => _repository.GetPerformanceTargets();

        // WR-13: the targets' add/edit form and list actions (PerformanceActions.aspx); each change tells the scanning service
        public PerformanceTarget GetPerformanceTarget(int id) => _repository.GetPerformanceTarget(id);
        public void AddPerformanceTarget(PerformanceTarget target) { _repository.AddPerformanceTarget(target); Changed(); }
        public void UpdatePerformanceTarget(PerformanceTarget target) { _repository.UpdatePerformanceTarget(target); Changed(); }
        public void RemovePerformanceTarget(int id) { _repository.RemovePerformanceTarget(id); Changed(); }
        public void TogglePerformanceTarget(int id, bool enabled) { _repository.TogglePerformanceTarget(id, enabled); Changed(); }
        public void UpdatePerformanceTargetName(int id, string name) { _repository.UpdatePerformanceTargetName(id, name); Changed(); }

        private static void Changed() => UpdateController.Update(Enums.UpdateItem.TsysUpdatePerformanceCounterTargets);
    }
}
