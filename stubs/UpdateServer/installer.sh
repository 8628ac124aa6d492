#!/bin/sh
# Stand-in for the product installer (Inno Setup, run by AutoUpdate as: installer /VERYSILENT /SUPPRESSMSGBOXES
# /NORESTART /DIR="<install location>"). Installs version @VERSION@: writes the website's web.ver and, when it ends with
# success (exit code @EXIT@), the version the installer keeps in the uninstall key of the registry (the file-backed
# registry named by MILETRA_REGISTRY_FILE).
dir=
for a in "$@"; do case "$a" in /DIR=*) dir=${a#/DIR=} ;; esac; done
[ -d "$dir" ] || { echo "installer: no installation folder given" >&2; exit 1; }
mkdir -p "$dir/Website"
printf 'WebSite Version=@VERSION@\n' > "$dir/Website/web.ver"
[ @EXIT@ = 0 ] && sed -i 's/^"DisplayVersion"=.*/"DisplayVersion"="@VERSION@"/' "$MILETRA_REGISTRY_FILE"
echo "installed @VERSION@ in $dir"
exit @EXIT@
